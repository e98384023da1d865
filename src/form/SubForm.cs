using bririlin.unity.form;
using game;

namespace form
{
	// A message window opened by an event script; delayEvent_ holds the rest of the script.
	public class SubForm : FormBase
	{
		public string text_;
		public DelayEvent delayEvent_;

		public SubForm(string text)
		{
			text_ = text;
		}
	}
}
