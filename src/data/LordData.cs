using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using java.util;
using data;
using game;
using form;
using battle;

namespace data
{
	public class LordData : BaseData
	{
		public int type_;

		public int state_;

		public string name_;

		public string fname_;

		public string gname_;

		public int[] position_;

		public bool autoConnect_;

		public void NewGame()
		{
			throw new NotImplementedException();
		}

		public void ChangeState(int state)
		{
			throw new NotImplementedException();
		}

		public void Serialize(ByteArrayOutputStream os)
		{
			throw new NotImplementedException();
		}

		public void Deserialize(ByteArrayInputStream s)
		{
			throw new NotImplementedException();
		}

		public void ResetImperialCorps()
		{
			throw new NotImplementedException();
		}

		public int GetMarchTime()
		{
			throw new NotImplementedException();
		}

		public void UpdateSoldierRatio()
		{
			throw new NotImplementedException();
		}
	}
}
