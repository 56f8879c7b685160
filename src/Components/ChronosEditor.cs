/*
 * Editor whose FontStyle property sets the underlying FontFamily through
 * SharedFunctions.SetFontStyle whenever it is assigned.
 */
using RalleLia.Models.Enums;
using Xamarin.Forms;

namespace RalleLia.Components
{
	public class ChronosEditor : Editor
	{
		private EFontStyle _fontStyle;

		public ChronosEditor()
		{
		}

		public EFontStyle FontStyle {
			get
			{
				return _fontStyle;
			}
			set
			{
				_fontStyle = value;
				base.FontFamily = SharedFunctions.SetFontStyle(_fontStyle);
			}
		}
	}
}
