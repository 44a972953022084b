/*
 * Stand-in for the host's shared state store: an in-memory IStateManager. SetState stores a bag
 * under its path and passes it to every change handler registered for that path; a read of a
 * path is answered by that path's read handler, or else by the bag stored there.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Tobii.EyeX.Common.PropertyBag;

namespace Tobii.EyeX.Framework.States
{
	public class InMemoryStateManager : IStateManager
	{
		private readonly Dictionary<string, IStateBag> _states = new Dictionary<string, IStateBag>();
		private readonly Dictionary<string, Func<PropertyPath, Task<IStateBag>>> _readHandlers = new Dictionary<string, Func<PropertyPath, Task<IStateBag>>>();
		private readonly Dictionary<string, List<Action<IStateBag>>> _changeHandlers = new Dictionary<string, List<Action<IStateBag>>>();

		public Task SetState(IStateBag stateBag)
		{
			_states[stateBag.Path] = stateBag;
			List<Action<IStateBag>> handlers;
			if (_changeHandlers.TryGetValue(stateBag.Path, out handlers))
			{
				foreach (var handler in handlers.ToArray())
				{
					handler(stateBag);
				}
			}
			return Task.FromResult(0);
		}

		public Task<IStateBag> GetState(string path)
		{
			Func<PropertyPath, Task<IStateBag>> readHandler;
			if (_readHandlers.TryGetValue(path, out readHandler))
			{
				return readHandler(new PropertyPath(new[] { path }));
			}
			IStateBag stored;
			_states.TryGetValue(path, out stored);
			return Task.FromResult(stored);
		}

		public void RegisterHandler(string path, Func<PropertyPath, Task<IStateBag>> onGetState, Action<IStateBag> onChanged)
		{
			_readHandlers[path] = onGetState;
			List<Action<IStateBag>> handlers;
			if (!_changeHandlers.TryGetValue(path, out handlers))
			{
				_changeHandlers[path] = handlers = new List<Action<IStateBag>>();
			}
			handlers.Add(onChanged);
		}
	}
}
