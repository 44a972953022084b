/*
 * Immutable pair of eye positions, left and right, each given as short X and Y, with value
 * equality over all four coordinates.
 */
using System;

namespace Tobii.EyeX.Server.Presentation.TrayEdi
{
	internal struct EyePair: IEquatable<EyePair>
	{
		public readonly short LeftX;
		public readonly short LeftY;
		public readonly short RightX;
		public readonly short RightY;

		public EyePair(short leftX, short leftY, short rightX, short rightY)
		{
			LeftX = leftX;
			LeftY = leftY;
			RightX = rightX;
			RightY = rightY;
		}

		public bool Equals(EyePair other)
		{
			return LeftX == other.LeftX && LeftY == other.LeftY && RightX == other.RightX &&
				RightY == other.RightY;
		}

		public override bool Equals(object obj)
		{
			// A null or non-EyePair object is never equal; a boxed EyePair is unboxed and compared
			// field by field.
			if (ReferenceEquals(null, obj)) return false;
			return obj is EyePair && Equals((EyePair)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Combines the fields as ((17 × 23 + a) × 23 + b) and so on, wrapping on overflow;
				// e.g. all four zero gives 17 × 23⁴ = 4,757,297.
				var hashCode = 17;
				hashCode = (hashCode * 23) + LeftX.GetHashCode();
				hashCode = (hashCode * 23) + LeftY.GetHashCode();
				hashCode = (hashCode * 23) + RightX.GetHashCode();
				hashCode = (hashCode * 23) + RightY.GetHashCode();
				return hashCode;
			}
		}

		public static bool operator ==(EyePair left, EyePair right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(EyePair left, EyePair right)
		{
			return !left.Equals(right);
		}
	}
}
