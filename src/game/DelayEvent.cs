/*
 * Holds one queued script resumption and saves it as a flat run of ints: six fields, a
 * string-table index for args_, then the argi_ count and its values. args_ is never written
 * inline. Serialize finds it in AppData's shared strTable_, or appends it there, and writes its
 * position. Deserialize therefore needs that same table already filled when it reads the index.
 * Serialize and Deserialize must keep the same field order.
 */
using bririlin.unity.util;
using java.io;
using main;

namespace game
{
	// A script waiting to go on: event id_ resumes at line_ once wait_ ticks have passed.
	public class DelayEvent
	{
		public int id_;
		public int line_;
		public int wait_;
		public int target_;
		public int stamp_;
		public int hour_ = -1;
		public string args_;
		public int[] argi_;

		public DelayEvent()
		{
		}

		/// <summary>
		/// a3 and a4 become target_ and stamp_; hour_ is not an argument here and keeps its -1.
		/// </summary>
		public DelayEvent(int id, int line, int wait, int a3, int a4, string args, int[] argi)
		{
			id_ = id;
			line_ = line;
			wait_ = wait;
			target_ = a3;
			stamp_ = a4;
			args_ = args;
			argi_ = argi;
		}

		public void Serialize(ByteArrayOutputStream os)
		{
			StreamUtil.WriteInt(os, id_);
			StreamUtil.WriteInt(os, line_);
			StreamUtil.WriteInt(os, wait_);
			StreamUtil.WriteInt(os, target_);
			StreamUtil.WriteInt(os, stamp_);
			StreamUtil.WriteInt(os, hour_);
			// The string goes into AppData's string table (written last by SaveGame) by index.
			int index = -1;
			// A null args_ leaves index at -1, which Deserialize turns back into null.
			if (args_ != null) {
				FastVector table = AppData.GetInstance().strTable_;
				// Matching uses Equals, so events with equal text share one slot: saving two
				// events whose args are "x,y" adds that string once.
				for (index = 0; index < table.elementCount; index++) {
					if (args_.Equals(table.elementData[index]))
						break;
				}
				if (index == table.elementCount)
					table.AddElement(args_);
			}
			StreamUtil.WriteInt(os, index);
			// A null argi_ is written as count -1, so loading can tell it from an empty array,
			// which is written as 0.
			StreamUtil.WriteInt(os, argi_ == null ? -1 : argi_.Length);
			for (int i = 0; argi_ != null && i < argi_.Length; i++)
				StreamUtil.WriteInt(os, argi_[i]);
		}

		public void Deserialize(ByteArrayInputStream s)
		{
			id_ = StreamUtil.ReadInt(s);
			line_ = StreamUtil.ReadInt(s);
			wait_ = StreamUtil.ReadInt(s);
			target_ = StreamUtil.ReadInt(s);
			stamp_ = StreamUtil.ReadInt(s);
			hour_ = StreamUtil.ReadInt(s);
			int index = StreamUtil.ReadInt(s);
			args_ = index < 0 ? null : (string)AppData.GetInstance().strTable_.elementData[index];
			int n = StreamUtil.ReadInt(s);
			// A count of -1 gives null and the loop below runs no times.
			argi_ = n < 0 ? null : new int[n];
			for (int i = 0; i < n; i++)
				argi_[i] = StreamUtil.ReadInt(s);
		}
	}
}
