using UnityEngine;

namespace NativeDialogModes
{
	/// <summary>
	/// Chooses whether sharing stays in a web view or switches apps.
	/// </summary>
	public enum eModes
	{
		WEBVIEW_DIALOG_MODE, //Default mode which does not enable app switch
		FAST_APP_SWITCH_SHARE_DIALOG //This mode enables when user sharing using native sharing app
	};
}
