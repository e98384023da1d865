using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using java.util;
using data;
using game;
using form;
using battle;

namespace game
{
	public class DelayEvent
	{
		public DelayEvent()
		{
		}

		public DelayEvent(int id, int line, int wait, int a3, int a4, string args, int[] argi)
		{
		}

		public int hour_;

		public void Serialize(ByteArrayOutputStream os)
		{
			throw new NotImplementedException();
		}

		public void Deserialize(ByteArrayInputStream s)
		{
			throw new NotImplementedException();
		}
	}
}
