using bririlin.unity.form;
using bririlin.unity.util;
using main;

namespace form
{
	// The open forms, the last one on top.
	public class FormManager
	{
		static FormManager instance_;
		public FastVector forms_ = new FastVector();

		public static FormManager GetInstance()
		{
			if (instance_ == null)
				instance_ = new FormManager();
			return instance_;
		}

		public void AddForm(FormBase form)
		{
			forms_.AddElement(form);
		}

		// Takes the form off the stack; a message window's script goes on with its rest.
		public void CloseForm(FormBase form)
		{
			forms_.RemoveElement(form);
			if (form is SubForm)
				AppData.GetInstance().ResumeDelayEvent(((SubForm)form).delayEvent_);
		}

		public FormBase GetTopForm()
		{
			if (forms_.elementCount == 0)
				return null;
			return (FormBase)forms_.elementData[forms_.elementCount - 1];
		}
	}
}
