using System;

namespace java.util
{
	// Java's 48-bit linear congruential generator.
	public class Random
	{
		long seed_;

		public Random()
		{
			// Seeded from DateTime.Now.Ticks alone; Java's no-argument constructor mixes a
			// changing seed uniquifier with System.nanoTime.
			SetSeed(DateTime.Now.Ticks);
		}

		public void SetSeed(long seed)
		{
			seed_ = (seed ^ 0x5DEECE66DL) & ((1L << 48) - 1);
		}

		public int NextInt()
		{
			seed_ = (seed_ * 0x5DEECE66DL + 0xBL) & ((1L << 48) - 1);
			return (int)(seed_ >> 16);
		}
	}
}
