namespace bririlin.unity.util
{
	public class BitUtil
	{
		public static bool Check(int value, int bit)
		{
			return (value & bit) != 0;
		}

		public static int On(int value, int bit)
		{
			return value | bit;
		}

		public static int Off(int value, int bit)
		{
			return value & ~bit;
		}

		// Unpacks {position, size} from the high and low 16 bits.
		public static short[] Split(int value)
		{
			return new short[] { (short)(value >> 16), (short)value };
		}
	}
}
