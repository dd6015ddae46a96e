/*
 * Declares what every mail engine offers: a name, an HTML-body switch, a parent window handle and
 * one send call.
 */
namespace EmailEngines
{
	public interface IEmailEngine
	{
		string Name { get; }
		bool IsHtmlBody { get; set; }
		System.IntPtr HwndParent { get; set; }

		void SendMessage(bool silent,
			string from, string[] to, string[] cc, string[] bcc,
			string subject, string body, string[] attachments, string[] attDisplayNames);
	}
}
