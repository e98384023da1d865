using System;
using bririlin.unity.form;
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
	public class FormManager
	{
		public static FormManager GetInstance()
		{
			throw new NotImplementedException();
		}

		public FormBase GetTopForm()
		{
			throw new NotImplementedException();
		}
	}
}
