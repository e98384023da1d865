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
	public class TerritoryData : BaseData
	{
		public void NewGame()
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
	}
}
