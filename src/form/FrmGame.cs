using System;
using bririlin.unity.ui;
using bririlin.unity.util;
using java.io;
using java.util;
using data;
using game;
using form;
using battle;

namespace form
{
	public class FrmGame
	{
		public int state_;

		public Human focus_;

		public void AppearNewVillager(Character chara)
		{
			throw new NotImplementedException();
		}

		public void AppearNewVillager(Character chara, bool b)
		{
			throw new NotImplementedException();
		}

		public void ChangeState(int state)
		{
			throw new NotImplementedException();
		}

		public bool CheckWorldMode()
		{
			throw new NotImplementedException();
		}

		public int GetScale()
		{
			throw new NotImplementedException();
		}
	}
}
