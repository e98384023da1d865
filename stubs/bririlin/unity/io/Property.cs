using System;
using java.io;
using bririlin.unity.util;

namespace bririlin.unity.io
{
	// A save made of numbered values. The stream holds each array as its count and then its
	// entries: ints, lngs, strs, bins (each a count and its bytes), then pros, nested the same way.
	public class Property
	{
		public int[] ints;

		public long[] lngs;

		public string[] strs;

		public byte[][] bins;

		public Property[] pros;

		public Property(Property[] p, int[] i, long[] l, string[] s, byte[][] b)
		{
			ints = (int[])i.Clone();
			lngs = (long[])l.Clone();
			strs = (string[])s.Clone();
			bins = new byte[b.Length][];
			for (int k = 0; k < b.Length; k++) {
				bins[k] = (byte[])b[k].Clone();
			}
			pros = new Property[p == null ? 0 : p.Length];
			for (int k = 0; k < pros.Length; k++) {
				pros[k] = new Property(p[k].pros, p[k].ints, p[k].lngs, p[k].strs, p[k].bins);
			}
		}

		// Whatever the data lacks keeps its current (default) value; longer arrays grow.
		public void Load(byte[] data)
		{
			ByteArrayInputStream s = new ByteArrayInputStream(data);
			Read(s);
			s.Close();
		}

		public byte[] ToByteArray()
		{
			ByteArrayOutputStream os = new ByteArrayOutputStream();
			Write(os);
			byte[] b = os.ToByteArray();
			os.Close();
			return b;
		}

		public void DisposeBin()
		{
			for (int k = 0; k < bins.Length; k++) {
				bins[k] = new byte[0];
			}
		}

		void Write(ByteArrayOutputStream os)
		{
			StreamUtil.WriteInt(os, ints.Length);
			for (int k = 0; k < ints.Length; k++) {
				StreamUtil.WriteInt(os, ints[k]);
			}
			StreamUtil.WriteInt(os, lngs.Length);
			for (int k = 0; k < lngs.Length; k++) {
				StreamUtil.WriteLong(os, lngs[k]);
			}
			StreamUtil.WriteInt(os, strs.Length);
			for (int k = 0; k < strs.Length; k++) {
				StreamUtil.WriteString(os, strs[k]);
			}
			StreamUtil.WriteInt(os, bins.Length);
			for (int k = 0; k < bins.Length; k++) {
				StreamUtil.WriteBytes(os, bins[k]);
			}
			StreamUtil.WriteInt(os, pros.Length);
			for (int k = 0; k < pros.Length; k++) {
				pros[k].Write(os);
			}
		}

		void Read(ByteArrayInputStream s)
		{
			int n = StreamUtil.ReadInt(s);
			ints = Grow(ints, n);
			for (int k = 0; k < n; k++) {
				ints[k] = StreamUtil.ReadInt(s);
			}
			n = StreamUtil.ReadInt(s);
			lngs = Grow(lngs, n);
			for (int k = 0; k < n; k++) {
				lngs[k] = StreamUtil.ReadLong(s);
			}
			n = StreamUtil.ReadInt(s);
			strs = Grow(strs, n);
			for (int k = 0; k < n; k++) {
				strs[k] = StreamUtil.ReadString(s);
			}
			n = StreamUtil.ReadInt(s);
			bins = Grow(bins, n);
			for (int k = 0; k < n; k++) {
				bins[k] = StreamUtil.ReadBytes(s, StreamUtil.ReadInt(s));
			}
			n = StreamUtil.ReadInt(s);
			pros = Grow(pros, n);
			for (int k = 0; k < n; k++) {
				if (pros[k] == null) {
					pros[k] = new Property(null, new int[0], new long[0], new string[0], new byte[0][]);
				}
				pros[k].Read(s);
			}
		}

		static T[] Grow<T>(T[] a, int n)
		{
			if (n > a.Length) {
				Array.Resize(ref a, n);
			}
			return a;
		}
	}
}
