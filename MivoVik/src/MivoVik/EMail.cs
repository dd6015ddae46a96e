/*
 * Sends one e-mail, described by an XML configuration, through one of four engines: Redemption (an
 * Outlook SafeMailItem or an RDO session), Lotus Notes through the Domino COM classes, SMTP
 * through System.Net.Mail, or Simple MAPI through MAPI32.DLL. SendEMail loads ConfigParams from
 * the XML and merges in the attachments and display names passed at run time. It may replace the
 * attachments with one zip file, expands %DATE%-style templates, and then dispatches on
 * emailEngine. For HTML bodies, GetImages rewrites local image src values to plain file paths, so
 * each engine can embed those images or strip them. The static useRedemption flag and the static
 * Notes session are shared by all instances. The remaining properties forward to an
 * MSEMailSettingsCtrl and return fixed defaults when it is null.
 */
#region Using directives

using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using System.Collections.Generic;
using System.IO.Compression;
using System.Net;
using System.Net.Mime;
using System.Net.Mail;

#endregion

namespace MivoVik
{
	#region MS-Mail Interface Class

	/// <summary>
	/// Implements MSEmailInterface for the host program and owns the settings control that its
	/// forwarding properties and SettingsControl expose; all sending helpers are static and receive
	/// everything they need through a ConfigParams.
	/// </summary>
	public class EMail : MSEmailInterface.MSEmailInterface, IDisposable
	{

		/// <summary>
		/// Notes session shared by SendLotusHtml and SendLotusPlainText. Each creates it when it is
		/// null, then releases and nulls it at the end, so every Lotus send starts a fresh session;
		/// Dispose also nulls it for all instances.
		/// </summary>
		private static  Domino.NotesSessionClass sess = null;
		//================================
		#region Private declarations 

		private MSEMailSettingsCtrl emailSettings;
		private static char[] splitChars = new Char[] { ';' };
		/// <summary>
		/// Anchored at both ends, so the whole address must match; ValidAddresses applies it to one
		/// semicolon-separated entry at a time.
		/// </summary>
		private static Regex emailValidator = new Regex(@"^(([^<>()[\]\\.,;:\s@\""]+(\.[^<>()[\]\\.,;:\s@\""]+)*)|(\"".+\""))@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$");
		/// <summary>
		/// Checked first by both Redemption senders: while it is false they return false and build
		/// nothing. It is static, so UseRedemption on any instance changes it for all.
		/// </summary>
		internal static bool useRedemption = false;
		internal static bool useLotusNotes = false;
		/// <summary>
		/// Property tags that AddRDOBody writes on each inline image attachment, giving it a MIME
		/// type and the content id that the rewritten "cid:" references in the HTML point to.
		/// </summary>
		private const int PR_ATTACH_MIME_TAG = 0x370E001E;
		private const int PR_ATTACH_CONTENT_ID = 0x3712001E;
		#endregion

		//================================
		/// <summary>
		///     initializes a new instance of the <see cref="EMail"></see> class.
		/// </summary>
		public EMail()
		{
			// Created at construction; every settings property below forwards to this control.
			emailSettings = new MSEMailSettingsCtrl();
		}
		//================================



		/// <summary>
		/// RDO
		/// </summary>
		private static void AddRDOAddresses(ref Redemption.RDOMail msg, string addrs, int addrsType)
		{
			if (addrs.Length > 0)
			{
				string[] a = addrs.Trim().Split(splitChars, System.StringSplitOptions.RemoveEmptyEntries);
				foreach (string recip in a)
				{
					Redemption.RDORecipient r = msg.Recipients.Add(recip);
					// The address is set to the same text that was used to create the recipient.
					r.Address = recip;
					r.Type = (int)addrsType;
				}

			}
		}

		/// <summary>
		/// Safe
		/// </summary>
		private static void AddSafeAddresses(Redemption.SafeMailItem msg, string addrs, int addrsType)
		{
			// Same splitting as AddRDOAddresses, but only the type is set here; the names are
			// resolved later by Recipients.ResolveAll in SendRedemptionMAPI.
			if (addrs.Length > 0)
			{
				string[] a = addrs.Trim().Split(splitChars, System.StringSplitOptions.RemoveEmptyEntries);
				foreach (string recip in a)
				{
					Redemption.SafeRecipient r = msg.Recipients.Add(recip);
					r.Type = (int)addrsType;
				}

			}
		}

		//================================

		private static void AddRDOBody(ConfigParams emailParams, ref Redemption.RDOMail msg)
		{
			// GetImages rewrites the src values to local paths and returns them in document order.
			// Each image is then added as an attachment with the content id image1, image2, ...,
			// and every occurrence of its path in the HTML becomes "cid:imageN". For example, two
			// images C:\a.gif and C:\b.jpg end up referenced as cid:image1 and cid:image2.
			if (emailParams.isHtmlBody)
			{
				msg.BodyFormat = (int)Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML;
				string html = emailParams.bodyHtml;
				string[] imgPaths = GetImages(ref html);
				List<Redemption.RDOAttachment> RDOAtts = new List<Redemption.RDOAttachment>();
				int imgc = 1;
				foreach (string p in imgPaths)
				{
					string _id = "image" + imgc.ToString();
					imgc++;
					// The MIME type comes from the extension alone: .tif gives image/tiff, .gif
					// gives image/gif, and any other extension is labelled image/jpeg.
					string mime = "image/jpeg";
					string fe = System.IO.Path.GetExtension(p).ToLower();
					if (fe == ".tif") { mime = "image/tiff"; }
					if (fe == ".gif") { mime = "image/gif"; }

					Redemption.RDOAttachment att = msg.Attachments.Add(p, mime, 0, System.IO.Path.GetFileName(p));
					att.set_Fields(PR_ATTACH_MIME_TAG, mime);
					att.set_Fields(PR_ATTACH_CONTENT_ID, _id);
					// Save commits the two property fields on the attachment before the HTML that
					// refers to its content id is assigned.
					att.Save();
					// string.Replace swaps every occurrence of the path, so an image used twice
					// points to the same content id.
					html = html.Replace(p, "cid:" + _id);
				}
				msg.HTMLBody = html;

			}
			// isHtmlBody is not changed in between, so exactly one of the two blocks runs.
			if (!emailParams.isHtmlBody)
			{
				msg.BodyFormat = (int)Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatPlain;
				msg.Body = emailParams.bodyText;
			}
		}
		/// <summary>
		/// AddSafeBody
		/// </summary>

		private static void AddSafeBody(ConfigParams emailParams, Redemption.SafeMailItem msg, Microsoft.Office.Interop.Outlook.MailItem olItem)
		{
			// Only rewrites the image paths to "cid:imageN" references, numbered as in AddRDOBody;
			// no attachment is added here. The HTML goes to the Outlook item, while a plain-text
			// body is set through the safe wrapper.
			if (emailParams.isHtmlBody)
			{
				string html = emailParams.bodyHtml;
				string[] imgPaths = GetImages(ref html);
				int imgc = 1;
				foreach (string p in imgPaths)
				{
					string _id = "image" + imgc.ToString();
					imgc++;
					string mime = "image/jpeg";
					string fe = System.IO.Path.GetExtension(p).ToLower();
					if (fe == ".tif") { mime = "image/tiff"; }
					if (fe == ".gif") { mime = "image/gif"; }
					html = html.Replace(p, "cid:" + _id);
				}
				olItem.HTMLBody = html;
			}
			if (!emailParams.isHtmlBody)
			{
				msg.Body = emailParams.bodyText;
			}
		}
		/// <summary>
		/// RDO
		/// </summary>
		private static void AddRDOAtts(ConfigParams emailParams, ref Redemption.RDOMail msg, string zipPath)
		{
			// In zip mode, an entry whose file name matches the zip file's name is attached from
			// zipPath, and any other entry from its own path. Display names are used only when
			// both lists have the same length; otherwise the file name is used. Entries whose file
			// does not exist are skipped.
			if (emailParams.zip)
			{
				for (int i = 0; i < emailParams.attachments.Count; i++)
				{
					string attDisp = "";
					string fullPath = emailParams.attachments[i];
					if (emailParams.attDisplayNames.Count == emailParams.attachments.Count)
					{
						attDisp = emailParams.attDisplayNames[i];
					}
					else
					{
						attDisp = System.IO.Path.GetFileName(fullPath);
					}
					// Only the entry's file name is lower-cased before it is compared with the zip
					// file's name.
					if (System.IO.Path.GetFileName(fullPath).ToLower() == System.IO.Path.GetFileName(zipPath))
					{
						// zip
						if (File.Exists(zipPath))
						{
							msg.Attachments.Add(zipPath, null, null, attDisp);
						}
					}
					else
					{
						if (File.Exists(fullPath))
						{
							msg.Attachments.Add(fullPath, null, null, attDisp);
						}
					}
				}
			}
			else
			{
				// Without zipping, each existing file is attached. A display name replaces the
				// file name only when the two lists have the same length and that name is not
				// empty.
				for (int i = 0; i < emailParams.attachments.Count; i++)
				{
					string fullPath = emailParams.attachments[i];
					if (File.Exists(fullPath))
					{
						string attDisp = System.IO.Path.GetFileName(fullPath);
						if (emailParams.attachments.Count == emailParams.attDisplayNames.Count)
						{
							if (emailParams.attDisplayNames[i].Length > 0)
							{
								attDisp = emailParams.attDisplayNames[i];
							}
						}
						msg.Attachments.Add(fullPath, null, null, attDisp);
					}
				}
			}
		}
		/// <summary>
		/// Safe
		/// </summary>

		private static void AddSafeAtts(ConfigParams emailParams, Redemption.SafeMailItem msg, Microsoft.Office.Interop.Outlook.MailItem olItem, string zipPath)
		{

			// Attachments go onto the Outlook item by value. iPos starts at 1 and grows only when
			// a file is added, so skipped entries leave no gap in the positions. Each returned
			// Attachment COM object is released at once.
			if (emailParams.zip)
			{

				int iPos = 1;
				for (int i = 0; i < emailParams.attachments.Count; i++)
				{
					string attDisp = "";
					string fullPath = emailParams.attachments[i];
					if (emailParams.attDisplayNames.Count == emailParams.attachments.Count)
					{
						attDisp = emailParams.attDisplayNames[i];
					}
					else
					{
						attDisp = System.IO.Path.GetFileName(fullPath);
					}
					if (System.IO.Path.GetFileName(fullPath).ToLower() == System.IO.Path.GetFileName(zipPath))
					{
						// zip
						if (File.Exists(zipPath))
						{
							Microsoft.Office.Interop.Outlook.Attachment A1 = olItem.Attachments.Add(fullPath, Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue, iPos, attDisp);
							if (Marshal.IsComObject(A1)) Marshal.FinalReleaseComObject(A1);
							iPos++;
						}
					}
					else
					{
						if (File.Exists(fullPath))
						{
							Microsoft.Office.Interop.Outlook.Attachment A1 = olItem.Attachments.Add(fullPath, Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue, iPos, attDisp);
							if (Marshal.IsComObject(A1)) Marshal.FinalReleaseComObject(A1);
							iPos++;
						}
					}
				}
			}
			else
			{
				// The non-zip branch follows the same display-name rule as AddRDOAtts: a name from
				// attDisplayNames is used only when the list lengths match and the name is not
				// empty.
				int iPos = 1;
				for (int i = 0; i < emailParams.attachments.Count; i++)
				{
					string fullPath = emailParams.attachments[i];
					if (File.Exists(fullPath))
					{
						string attDisp = System.IO.Path.GetFileName(fullPath);
						if (emailParams.attachments.Count == emailParams.attDisplayNames.Count)
						{
							if (emailParams.attDisplayNames[i].Length > 0)
							{
								attDisp = emailParams.attDisplayNames[i];
							}
						}
						Microsoft.Office.Interop.Outlook.Attachment A1 = olItem.Attachments.Add(fullPath, Microsoft.Office.Interop.Outlook.OlAttachmentType.olByValue, iPos, attDisp);
						if (Marshal.IsComObject(A1)) Marshal.FinalReleaseComObject(A1);
						iPos++;
					}
				}
			}
		}


		//================================


		private static bool SendRedemptionMAPI(ConfigParams emailParams, string zipPath)
		{
			// Returns false only when Redemption is disabled. Once the message is built it returns
			// true, whether or not the send succeeded.
			if (!useRedemption)
			{
				return false;
			}
			// Outlook is started through COM and logged on to its default profile, without showing
			// a dialog and without a new session.
			Microsoft.Office.Interop.Outlook.Application olApp = new Microsoft.Office.Interop.Outlook.ApplicationClass();
			Microsoft.Office.Interop.Outlook.NameSpace olNS = olApp.GetNamespace("MAPI");
			olNS.Logon(olApp.DefaultProfileName, null, false, false);
			// The mail item is built on Outlook, and its attachments are added before the
			// SafeMailItem wraps it by assigning Item.
			Redemption.SafeMailItem rdoMsg = new Redemption.SafeMailItemClass();
			Microsoft.Office.Interop.Outlook.MailItem olItem = olApp.CreateItem(Microsoft.Office.Interop.Outlook.OlItemType.olMailItem) as Microsoft.Office.Interop.Outlook.MailItem;
			olItem.Subject = emailParams.subject.Trim();
			olItem.BodyFormat = emailParams.isHtmlBody ? Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatHTML : Microsoft.Office.Interop.Outlook.OlBodyFormat.olFormatPlain;
			AddSafeAtts(emailParams, rdoMsg, olItem, zipPath);
			rdoMsg.Item = olItem;
			// note: we have to call to; cc; bcc before HTML body
			AddSafeAddresses(rdoMsg, emailParams.to, (int)Redemption.CdoRecipientType.CdoTo);
			AddSafeAddresses(rdoMsg, emailParams.cc, (int)Redemption.CdoRecipientType.CdoCc);
			AddSafeAddresses(rdoMsg, emailParams.bcc, (int)Redemption.CdoRecipientType.CdoBcc);

			// this will also expand names: resolve them
			rdoMsg.Recipients.ResolveAll();

			// The body is set last, after the recipients have been resolved.
			AddSafeBody(emailParams, rdoMsg, olItem);

			bool cancel = false;
			bool dsp = false;
			if (emailParams.to.Length == 0 || emailParams.bUseOriginalEMailDlg)
			{
				if (emailParams.to.Length == 0 || emailParams.bInteractive)
				{
					try
					{
						dsp = true;
						olItem.Display(true);
					}
					catch (Exception ex1)
					{
						if (ex1.Message.ToLower().Contains("cancel"))
						{
							cancel = true;
						}
					}
				}
			}
			// Any exception from Send is swallowed, so the caller cannot tell a failed send from a
			// sent one.
			try
			{
				if (!cancel)
				{
					if (!dsp)
					{
						rdoMsg.Send();
					}
				}
			}
			catch
			{
			}
			// The safe item, the namespace and the application are released in that order.
			if (rdoMsg != null && Marshal.IsComObject(rdoMsg))
			{
				Marshal.FinalReleaseComObject(rdoMsg);
			}
			if (olNS != null && Marshal.IsComObject(olNS))
			{
				Marshal.FinalReleaseComObject(olNS);
				olNS = null;
			}
			if (olApp != null && Marshal.IsComObject(olApp))
			{
				Marshal.FinalReleaseComObject(olApp);
				olApp = null;
			}
			return true;
		}


		//================================


		private static bool SendRedemptionOL(ConfigParams emailParams, string zipPath)
		{
			// Logs on to the default RDO profile (all arguments null) and creates the message in
			// the Outbox folder. Recipients, subject, body and attachments are then added in that
			// order, and the same dialog rule as SendRedemptionMAPI decides between Display and
			// Send.
			if (!useRedemption)
			{
				return false;
			}
			Redemption.RDOSession rdoSession = new Redemption.RDOSessionClass();
			rdoSession.Logon(null, null, null, null, null, null);
			Redemption.RDOFolder rdoFolder = rdoSession.GetDefaultFolder(Redemption.rdoDefaultFolders.olFolderOutbox);
			Redemption.RDOMail rdoMsg = rdoFolder.Items.Add();
			AddRDOAddresses(ref rdoMsg, emailParams.to, (int)Redemption.CdoRecipientType.CdoTo);
			AddRDOAddresses(ref rdoMsg, emailParams.cc, (int)Redemption.CdoRecipientType.CdoCc);
			AddRDOAddresses(ref rdoMsg, emailParams.bcc, (int)Redemption.CdoRecipientType.CdoBcc);
			rdoMsg.Subject = emailParams.subject.Trim();
			AddRDOBody(emailParams, ref rdoMsg);
			AddRDOAtts(emailParams, ref rdoMsg, zipPath);

			bool cancel = false;
			bool dsp = false;
			if (emailParams.to.Length == 0 || emailParams.bUseOriginalEMailDlg)
			{
				if (emailParams.to.Length == 0 || emailParams.bInteractive)
				{
					try
					{
						dsp = true;
						rdoMsg.Display(true, null);
					}
					catch (Exception ex1)
					{
						if (ex1.Message.ToLower().Contains("cancel"))
						{
							cancel = true;
						}
					}
				}
			}

			try
			{
				if (!cancel)
				{
					if (!dsp)
					{
						rdoMsg.Send();
					}
				}
			}
			catch
			{
			}

			// Logs off only a session that is still logged on, then releases the session's COM
			// reference once with ReleaseComObject.
			if (rdoSession != null)
			{
				if (rdoSession.LoggedOn)
				{
					rdoSession.Logoff();
				}
				if (Marshal.IsComObject(rdoSession)) System.Runtime.InteropServices.Marshal.ReleaseComObject(rdoSession);
				rdoSession = null;
			}
			return true;
		}


		//================================


		private static bool SendRedemption(ConfigParams emailParams, string zipPath, bool sendMapi)
		{
			// SendEMail passes false for the Redemption engine, which uses the RDO Outbox path,
			// and true for the MAPI engine when useOLMapi is set, which uses the Outlook
			// SafeMailItem path.
			if (sendMapi)
			{
				return SendRedemptionMAPI(emailParams, zipPath);
			}
			else
			{
				return SendRedemptionOL(emailParams, zipPath);
			}

		}

		/// <summary>
		/// Appends each entry followed by sep and then trims sep from both ends: {"a","b"} with ','
		/// gives "a,b,", then "a,b". Entries are not trimmed, and an empty entry in the middle
		/// stays, so {"a","","b"} gives "a,,b".
		/// </summary>
		private static string BuildAddresses(string[] addresses, Char sep)
		{
			string ls = "";
			foreach (string val in addresses)
			{
				ls = ls + val + sep;
			}
			return ls.Trim(sep);
		}

		/// <summary>
		/// Sends an HTML memo through Notes MIME. ConvertMime is switched off while the entities
		/// are built and switched back on at the end. A session is opened when no static session
		/// exists, and released at the end.
		/// </summary>
		private static void SendLotusHtml(ConfigParams emailParams, string zipPath)
		{
			if (sess == null)
			{
				sess = new Domino.NotesSessionClass();
			}
			Domino.NotesDocument doc = null;
			Domino.NotesDatabase db = null;
			Domino.NotesMIMEHeader hdr = null;
			Domino.NotesStream strm = null;
			Domino.NotesRichTextItem body = null;
			Domino.NotesMIMEEntity child = null;
			Domino.NotesMIMEEntity mimeBody = null;
			Domino.NotesMIMEEntity _tmpAttach = null;
			// Initialize takes the Notes password from the configuration; the database is looked
			// up by server name and file name.
			sess.Initialize(emailParams.lotusPassword);
			db = sess.GetDatabase(emailParams.lotusServerName, emailParams.lotusDatabaseFile, false);
			sess.ConvertMime = false;

			if (!db.IsOpen)
			{
				db.Open();
			}

			// A Memo form with comma-joined SendTo, CopyTo and BlindCopyTo items built from the
			// semicolon lists. This split keeps empty entries, which BuildAddresses then passes
			// through.
			doc = db.CreateDocument();
			doc.ReplaceItemValue("Form", "Memo");
			Char sep = ',';
			string lts = "";

			string[] toLst = emailParams.to.Split(new char[] { ';' });
			lts = BuildAddresses(toLst, sep);
			doc.ReplaceItemValue("SendTo", lts);

			string[] ccLst = emailParams.cc.Split(new char[] { ';' });
			lts = BuildAddresses(ccLst, sep);
			doc.ReplaceItemValue("CopyTo", lts);

			string[] bccLst = emailParams.bcc.Split(new char[] { ';' });
			lts = BuildAddresses(bccLst, sep);
			doc.ReplaceItemValue("BlindCopyTo", lts);

			doc.ReplaceItemValue("Subject", emailParams.subject);
			string html = emailParams.bodyHtml;
			// Each local image's whole <img ...> tag is cut out of the HTML. The path is found
			// case-insensitively, then the last "<img" before it and the first ">" after it. For
			// example, "<p><img src="C:\a.gif"></p>" becomes "<p></p>". The images are sent later
			// as ordinary attachments.
			string[] imgs = GetImages(ref html);
			if (imgs.Length > 0)
			{
				foreach (string fullPath in imgs)
				{
					string html1 = html.ToLower();
					int posStart = html1.IndexOf(fullPath.ToLower());
					int posUrlStart = html1.LastIndexOf("<img", posStart);
					int posEnd = html1.IndexOf(">", posStart + fullPath.Length);
					string b1 = html.Substring(0, posUrlStart);
					string b2 = html.Substring(posEnd + 1);
					html = b1 + b2;
				}
			}
			// When there are attachments or images, an attachment child is created first, and the
			// HTML child is created in front of it by passing it as the next sibling, so the HTML
			// part comes first. Otherwise the HTML child is the only part.
			mimeBody = doc.CreateMIMEEntity("Body");


			bool isAtts = false;
			if (emailParams.attachments != null && emailParams.attachments.Count > 0) { isAtts = true; }
			if (isAtts == false && imgs != null && imgs.Length > 0) { isAtts = true; }

			if (isAtts)
			{
				_tmpAttach = mimeBody.CreateChildEntity(null);
				child = mimeBody.CreateChildEntity(_tmpAttach);
			}
			else
			{
				child = mimeBody.CreateChildEntity(null);
			}
			// Counts attachment parts. The first part reuses the child created above, and each
			// later one gets a new child entity, for both the file attachments and the images.
			int numChildren = 0;

			// Each attachment part gets binary transfer encoding and an attachment disposition
			// with the display name. Its bytes are read through a Notes stream opened on the file,
			// set as content, and then encoded as identity binary. The display name comes from
			// attDisplayNames only when both lists have the same length.
			for (int i = 0; i < emailParams.attachments.Count; i++)
			{
				string fullPath = emailParams.attachments[i];
				string attDisp = System.IO.Path.GetFileName(fullPath);
				if (emailParams.attachments.Count == emailParams.attDisplayNames.Count)
				{
					attDisp = emailParams.attDisplayNames[i];
				}
				if (numChildren != 0)
				{
					_tmpAttach = mimeBody.CreateChildEntity(null);
				}
				hdr = _tmpAttach.CreateHeader("Content-Transfer-Encoding");
				hdr.SetHeaderVal("binary");
				strm = sess.CreateStream();
				hdr = _tmpAttach.CreateHeader("Content-Disposition");
				hdr.SetHeaderVal("attachment;filename=\"" + attDisp + "\"");
				strm.Open(fullPath, "binary");
				strm.Position = 0;
				_tmpAttach.SetContentFromBytes(strm, "text/plain", Domino.MIME_ENCODING.ENC_NONE);
				_tmpAttach.EncodeContent(Domino.MIME_ENCODING.ENC_IDENTITY_BINARY);
				strm.Close();
				numChildren++;
			}

			// The stripped HTML is written to a new stream and set as the text/html part, declared
			// as iso-8859-1 with 8-bit identity encoding.
			strm = sess.CreateStream();
			strm.WriteText(html, Domino.EOL_TYPE.EOL_NONE);
			child.SetContentFromText(strm, "text/html;charset=iso-8859-1", Domino.MIME_ENCODING.ENC_IDENTITY_8BIT);

			// Images are attached like the files above, named by their file name; any inline
			// reference to them has already been removed from the HTML.
			foreach (string fullPath in imgs)
			{
				if (numChildren != 0)
				{
					_tmpAttach = mimeBody.CreateChildEntity(null);
				}
				hdr = _tmpAttach.CreateHeader("Content-Transfer-Encoding");
				hdr.SetHeaderVal("binary");
				strm = sess.CreateStream();
				hdr = _tmpAttach.CreateHeader("Content-Disposition");
				string attDisp = System.IO.Path.GetFileName(fullPath);
				hdr.SetHeaderVal("attachment;filename=\"" + attDisp + "\"");
				strm.Open(fullPath, "binary");
				strm.Position = 0;
				_tmpAttach.SetContentFromBytes(strm, "text/plain", Domino.MIME_ENCODING.ENC_NONE);
				_tmpAttach.EncodeContent(Domino.MIME_ENCODING.ENC_IDENTITY_BINARY);
				strm.Close();
				numChildren++;
			}
			strm.Truncate();
			// lotusSendingOption chooses what happens. 0 sends to the SendTo item and also saves
			// the sent copy. 1 saves the document. 2 saves it with the third Save argument set to
			// true. Any other value neither sends nor saves.
			object obj1 = doc.GetItemValue("SendTo");
			switch (emailParams.lotusSendingOption)
			{
				case 0:
					doc.SaveMessageOnSend = true;
					doc.Send(false, ref obj1);
					break;
				case 1:
					doc.Save(false, false, false);
					break;
				case 2:
					doc.Save(false, false, true);
					break;
			}

			// ConvertMime is switched back on only after the document has been sent or saved.
			sess.ConvertMime = true;

			// Each COM object is released in its own try block, so one failure does not stop the
			// others. Releasing and nulling the shared session means the next Lotus send builds a
			// new one.
			try
			{
				if (hdr != null)
				{
					Marshal.FinalReleaseComObject(hdr);
				}
			}
			catch { }
			try
			{
				if (body != null)
				{
					Marshal.FinalReleaseComObject(body);

				}
			}
			catch { }

			try
			{
				if (strm != null)
				{
					Marshal.FinalReleaseComObject(strm);
				}
			}
			catch { }

			try
			{
				if (mimeBody != null)
				{
					Marshal.FinalReleaseComObject(mimeBody);
				}
			}
			catch { }
			try
			{
				if (doc != null)
				{
					Marshal.FinalReleaseComObject(doc);
				}
			}
			catch { }
			try
			{
				if (sess != null)
				{
					Marshal.FinalReleaseComObject(sess);
				}
			}
			catch { }
			mimeBody = null;
			body = null;
			strm = null;
			doc = null;
			db = null;
			sess = null;
		}//LotusHtml
		/// <summary>
		/// Builds the same Memo headers as SendLotusHtml, but the body is a rich text item holding
		/// bodyText. Each existing attachment file is embedded in it, and the same sending options
		/// and clean-up follow.
		/// </summary>
		private static void SendLotusPlainText(ConfigParams emailParams, string zipPath)
		{
			if (sess == null)
			{
				sess = new Domino.NotesSessionClass();
			}
			Domino.NotesDocument doc = null;
			Domino.NotesDatabase db = null;
			Domino.NotesStream strm = null;
			Domino.NotesRichTextItem body = null;
			Domino.NotesRichTextItem tmp = null;

			sess.Initialize(emailParams.lotusPassword);
			db = sess.GetDatabase(emailParams.lotusServerName, emailParams.lotusDatabaseFile, false);
			sess.ConvertMime = false;

			if (!db.IsOpen)
			{
				db.Open();
			}
			doc = db.CreateDocument();
			doc.ReplaceItemValue("Form", "Memo");
			Char sep = ',';
			string lts = "";
			string[] toLst = emailParams.to.Split(new char[] { ';' });
			lts = BuildAddresses(toLst, sep);
			doc.ReplaceItemValue("SendTo", lts);

			string[] ccLst = emailParams.cc.Split(new char[] { ';' });
			lts = BuildAddresses(ccLst, sep);
			doc.ReplaceItemValue("CopyTo", lts);

			string[] bccLst = emailParams.bcc.Split(new char[] { ';' });
			lts = BuildAddresses(bccLst, sep);
			doc.ReplaceItemValue("BlindCopyTo", lts);

			doc.ReplaceItemValue("Subject", emailParams.subject);
			tmp = doc.CreateRichTextItem("Body");
			tmp.AppendText(emailParams.bodyText);
			// Files that do not exist are skipped; EmbedObject receives the full path of each file
			// that is embedded.
			if (emailParams.attachments != null && emailParams.attachments.Count > 0)
			{
				for (int i = 0; i < emailParams.attachments.Count; i++)
				{
					string fullPath = emailParams.attachments[i];
					if (File.Exists(fullPath))
					{
						string fullDisp = System.IO.Path.GetFileName(emailParams.attachments[i]);
						if (emailParams.attDisplayNames.Count == emailParams.attachments.Count)
						{
							fullDisp = emailParams.attDisplayNames[i];
						}
						tmp.EmbedObject(Domino.EMBED_TYPE.EMBED_ATTACHMENT, "", fullPath, "");
					}
				}
			}

			object obj1 = doc.GetItemValue("SendTo");
			switch (emailParams.lotusSendingOption)
			{
				case 0:
					doc.SaveMessageOnSend = true;
					doc.Send(false, ref obj1);
					break;
				case 1:
					doc.Save(false, false, false);
					break;
				case 2:
					doc.Save(false, false, true);
					break;
			}


			// Restores ConvertMime after the send or save, before the COM objects are released.
			sess.ConvertMime = true;
			try
			{
				if (body != null)
				{
					Marshal.FinalReleaseComObject(body);

				}
			}
			catch { }

			try
			{
				if (strm != null)
				{
					Marshal.FinalReleaseComObject(strm);
				}
			}
			catch { }

			try
			{
				if (tmp != null)
				{
					Marshal.FinalReleaseComObject(tmp);
				}
			}
			catch { }
			try
			{
				if (doc != null)
				{
					Marshal.FinalReleaseComObject(doc);
				}
			}
			catch { }
			try
			{
				if (sess != null)
				{
					Marshal.FinalReleaseComObject(sess);
				}
			}
			catch { }
			tmp = null;
			body = null;
			strm = null;
			doc = null;
			db = null;
			sess = null;
		}

		/// <summary>
		/// Builds, but does not send, a MailMessage. To, cc and bcc are each trimmed, split on ';'
		/// with empty entries dropped, and added one by one; a null or blank list is skipped.
		/// </summary>
		private static MailMessage PrepareSmtpMsg(ConfigParams emailParams, string zipPath)
		{

			MailMessage mail = new MailMessage();
			// Without a sender address From stays unset.
			if (emailParams.smtpAddress != null && emailParams.smtpAddress.Length > 0)
			{
				mail.From = new MailAddress(emailParams.smtpAddress);
			}
			if (emailParams.to != null && emailParams.to.Trim().Length>0)
			{
				string[] a = emailParams.to.Trim().Split(splitChars, System.StringSplitOptions.RemoveEmptyEntries);
				foreach (string recip in a)
				{
					mail.To.Add(recip);
				}
			}
			if (emailParams.cc != null && emailParams.cc.Trim().Length>0)
			{
				string[] a = emailParams.cc.Trim().Split(splitChars, System.StringSplitOptions.RemoveEmptyEntries);
				foreach (string recip in a)
				{
					mail.CC.Add(recip);
				}
			}
			if (emailParams.bcc != null && emailParams.bcc.Trim().Length>0)
			{
				string[] a = emailParams.bcc.Trim().Split(splitChars, System.StringSplitOptions.RemoveEmptyEntries);
				foreach (string recip in a)
				{
					mail.Bcc.Add(recip);
				}
			}
			// A null subject leaves the message subject at its default.
			if (emailParams.subject != null)
			{
				mail.Subject = emailParams.subject.Trim();
			}
			// BODY

			if (emailParams.isHtmlBody)
			{
				// Each local image becomes a LinkedResource, with a MIME type chosen from the
				// extension as in AddRDOBody. The framework generates its ContentId, and every
				// occurrence of the path in the HTML is replaced by "cid:" plus that id.
				string html = emailParams.bodyHtml;
				string[] imgPaths = GetImages(ref html);
				List<LinkedResource> LRs = new List<LinkedResource>();

				foreach (string p in imgPaths)
				{
					string mime = "image/jpeg";
					string fe = System.IO.Path.GetExtension(p).ToLower();
					if (fe == ".tif") { mime = "image/tiff"; }
					if (fe == ".gif") { mime = "image/gif"; }

					LinkedResource img = new LinkedResource(p, mime);
					LRs.Add(img);
					html = html.Replace(p, "cid:" + img.ContentId);

				}

				// The plain view is added before the HTML view; mail clients usually prefer the
				// last alternative, which here is the HTML.
				AlternateView htmlV = AlternateView.CreateAlternateViewFromString(html, Encoding.UTF8, MediaTypeNames.Text.Html);

				// The images are linked to the HTML view only, so they travel inside that view
				// rather than as separate attachments.
				foreach (LinkedResource l in LRs)
				{
					htmlV.LinkedResources.Add(l);
				}
				AlternateView plainV = AlternateView.CreateAlternateViewFromString(emailParams.bodyText, Encoding.UTF8, MediaTypeNames.Text.Plain);
				mail.AlternateViews.Add(plainV);
				mail.AlternateViews.Add(htmlV);

			}
			// Plain-text mails use Body directly, with no alternate views.
			if (!emailParams.isHtmlBody)
			{
				mail.Body = emailParams.bodyText;
			}
			// ATTACHMENTS
			// is zipped

			if (emailParams.zip)
			{
				if (emailParams.attachments != null)
				{
					// In zip mode, the entry whose file name matches the zip file's name (compared
					// in lower case on both sides) is attached from zipPath. The name shown is the
					// display name when the two lists have the same length, otherwise the file
					// name. An attachment is added to the mail only when its file exists.
					for (int i = 0; i < emailParams.attachments.Count; i++)
					{
						string fullPath = emailParams.attachments[i];
						string attD = "";
						bool isZipAtt = false;
						if (System.IO.Path.GetFileName(fullPath).ToLower() == System.IO.Path.GetFileName(zipPath).ToLower())
						{
							isZipAtt = true;
						}
						if (emailParams.attachments.Count == emailParams.attDisplayNames.Count)
						{
							attD = emailParams.attDisplayNames[i];
						}
						else
						{
							attD = System.IO.Path.GetFileName(fullPath);
						}
						Attachment att = null;
						if (isZipAtt)
						{
							att = new Attachment(zipPath);
						}
						else
						{
							att = new Attachment(fullPath);
						}
						att.Name = attD;
						if (isZipAtt)
						{
							if (File.Exists(zipPath))
							{
								mail.Attachments.Add(att);
							}
						}
						else
						{
							if (File.Exists(fullPath))
							{
								mail.Attachments.Add(att);
							}
						}
					}
				}

			}
			else
			{
				// no zip:
				if (emailParams.attachments != null)
				{
					// Without zipping, only existing files are attached. When the list lengths
					// match, the display name is used even if it is empty.
					for (int i = 0; i < emailParams.attachments.Count; i++)
					{
						string fullPath = emailParams.attachments[i];
						if (File.Exists(fullPath))
						{
							string attD = "";
							if (emailParams.attachments.Count == emailParams.attDisplayNames.Count)
							{
								attD = emailParams.attDisplayNames[i];
							}
							else
							{
								attD = System.IO.Path.GetFileName(fullPath);
							}
							Attachment att = new Attachment(fullPath);
							att.Name = attD;
							mail.Attachments.Add(att);
						}
					}
				}
			}
			return mail;
		}
		/// <summary>
		/// Finds each "src=" case-insensitively and treats the text from five characters later up
		/// to the next '"' as the path. A value counts as remote when "http:/" or "https:/" starts
		/// before that quote. A local value is parsed as a Uri, and its unescaped LocalPath is both
		/// recorded and spliced back into the HTML in place of the original value. Paths are
		/// returned in document order.
		/// </summary>
		internal static string[] GetImages(ref string html)
		{
			List<string> imgs = new List<string>();

			for (int pos = 0; pos < html.Length; pos++)
			{
				pos = html.ToLower().IndexOf("src=", pos);
				if (pos < 0)
				{
					break;
				}
				int nPosHttp = html.ToLower().IndexOf("http:/", pos);
				int nPosHttpS = html.ToLower().IndexOf("https:/", pos);
				bool isLocal = true;

				pos = pos + 5;
				int pos2 = html.IndexOf('"', pos + 2);
				if ((nPosHttp >= 0 && nPosHttp < pos2) || (nPosHttpS >= 0 && nPosHttpS < pos2))
				{
					isLocal = false;
				}
				if (pos2 < 0)
				{
					break;
				}
				string imgPath = html.Substring(pos, pos2 - pos);
				if (isLocal)
				{
					Uri imgP = new Uri(imgPath);
					string imgPs = Uri.UnescapeDataString(imgP.LocalPath);
					imgs.Add(imgPs);
					html = html.Substring(0, pos) + imgPs + html.Substring(pos2);
					// the closing quote now follows the rewritten path
					pos2 = pos + imgPs.Length;
				}
				pos = pos2;
			}
			return imgs.ToArray();
		}

		/// <summary>
		/// Sends the message built by PrepareSmtpMsg to smtpServer on the port parsed from
		/// smtpPort. SSL and credentials always come from the configuration, even when the user
		/// name is empty. Dispose releases the message's attachment streams after the send.
		/// </summary>
		internal static void SendSmtp(ConfigParams emailParams, string zipPath)
		{
			MailMessage mail = PrepareSmtpMsg(emailParams, zipPath);
			if (mail == null)
			{
				return;
			}
			int portS = 25;
			int.TryParse(emailParams.smtpPort, out portS);
			SmtpClient SMTP = new SmtpClient(emailParams.smtpServer, portS);
			if (SMTP == null)
			{
				mail.Dispose();
				return;
			}
			SMTP.EnableSsl = emailParams.smtpSsl;
			SMTP.Credentials = new NetworkCredential(emailParams.smtpUser, emailParams.smtpPassword);
			SMTP.Send(mail);
			mail.Dispose();

		}



		//================================



		#region MAPI


		private static void SendMAPI(ConfigParams emailParams, string zipPath)
		{
			// Simple MAPI path. Recipient and attachment arrays are built in unmanaged memory, and
			// the address of each marshaled entry is kept so that its ANSI strings can be freed
			// after MAPISendMail returns.
			List<IntPtr> lRecipPtrs = new List<IntPtr>();
			List<IntPtr> lAttachPtrs = new List<IntPtr>();


			MapiMessage message = new MapiMessage();
			// Simple MAPI here carries text only, so the HTML flag is cleared on the passed
			// ConfigParams and only bodyText is sent.
			if (emailParams.isHtmlBody)
			{
				emailParams.isHtmlBody = false;
			}
			message.lpszNoteText = emailParams.bodyText;

			message.lpszSubject = emailParams.subject;


			List<string> recips = emailParams.GetAllAddresses();
			message.nRecipCount = (uint)recips.Count;
			if (recips.Count > 0)
			{
				int s = Marshal.SizeOf(typeof(MapiRecipient));
				message.lpRecips = Marshal.AllocHGlobal(s * recips.Count);
				// The address is kept as a long (the full pointer, also in a 64-bit process) and
				// advanced by s bytes per entry.
				long i = (long)message.lpRecips;
				// GetAllAddresses lists to, cc and bcc: each address gets the class (1 To, 2 Cc,
				// 3 Bcc) of the list it stands in.
				string[] toList = emailParams.to.Trim().Split(splitChars);
				string[] ccList = emailParams.cc.Trim().Split(splitChars);
				for (int r = 0; r < recips.Count; r++)
				{
					uint recipClass = Array.IndexOf(toList, recips[r]) >= 0 ? 1u : Array.IndexOf(ccList, recips[r]) >= 0 ? 2u : 3u;
					// fDeleteOld is false because the block from AllocHGlobal holds no earlier
					// structure whose strings could be freed.
					Marshal.StructureToPtr(new MapiRecipient() { lpszAddress = recips[r], ulRecipClass = recipClass },
								 (IntPtr)i, false);
					lRecipPtrs.Add((IntPtr)i);
					i += s;
				}
			}
			List<string> names = new List<string>();
			// GetValidAttachments returns the attachment paths and fills names; a display name is
			// used only when the two lists have the same length.
			List<string> attachm = emailParams.GetValidAttachments(emailParams, ref names);
			if (attachm.Count > 0)
			{
				message.nFileCount = (uint)attachm.Count;
				if (message.nFileCount > 0)
				{
					int s = Marshal.SizeOf(typeof(MapiFileDesc));
					message.lpFileDesc = Marshal.AllocHGlobal(s * attachm.Count);
					long i = (long)message.lpFileDesc;
					for (int a = 0; a < attachm.Count; a++)
					{
						MapiFileDesc doc = new MapiFileDesc();
						// In zip mode, an entry whose file name matches the zip file's name
						// (case-insensitive) is sent from zipPath under that file name.
						if (emailParams.zip && System.IO.Path.GetFileName(zipPath).ToLower() == System.IO.Path.GetFileName(attachm[a]).ToLower())
						{
							doc.lpszFileName = System.IO.Path.GetFileName(zipPath);
							doc.lpszPathName = zipPath;
						}
						else
						{
							if (names.Count == attachm.Count)
							{
								doc.lpszFileName = System.IO.Path.GetFileName(names[a]);
							}
							else
							{
								doc.lpszFileName = System.IO.Path.GetFileName(attachm[a]);
							}
							doc.lpszPathName = attachm[a];
						}
						// 0xFFFFFFFF is Simple MAPI's value for an attachment that is not placed
						// at a position in the body text.
						doc.nPosition = 0xFFFFFFFF;

						Marshal.StructureToPtr(doc, (IntPtr)i, false);
						lAttachPtrs.Add((IntPtr)i);
						i += s;
					}
				}
			}

			uint ret = 0;
			// MAPI_DIALOG is added only when "to" is empty, or when both the original dialog and
			// interactive mode are set. The other two calls pass the same flags, logging on with
			// UI in a new session and without a session handle.
			if (emailParams.to.Length == 0 || emailParams.bUseOriginalEMailDlg)
			{
				if (emailParams.to.Length == 0 || emailParams.bInteractive )
				{
					ret = MAPI.MAPISendMail(IntPtr.Zero, 0, ref message,
							MAPI.MAPI_LOGON_UI | MAPI.MAPI_NEW_SESSION | MAPI.MAPI_DIALOG, 0);
				}
				else
				{
					ret = MAPI.MAPISendMail(IntPtr.Zero, 0, ref message,
							MAPI.MAPI_LOGON_UI | MAPI.MAPI_NEW_SESSION, 0);
				}
			}
			else
			{
				ret = MAPI.MAPISendMail(IntPtr.Zero, 0, ref message,
							MAPI.MAPI_LOGON_UI | MAPI.MAPI_NEW_SESSION , 0);
			}
			// A user cancel is not treated as an error. Any other failure is thrown with the text
			// from MapiError once the structures below are freed.
			string error = null;
			if (ret != MAPI.SUCCESS_SUCCESS && ret != MAPI.MAPI_E_USER_ABORT)
			{
				error = MapiError(ret);
			}
			// Frees the strings marshaled into each entry, then the two blocks themselves; this
			// happens before any error is thrown, so the memory is freed on failure as well.
			foreach (IntPtr ptr in lRecipPtrs)
			{
				Marshal.DestroyStructure(ptr, typeof(MapiRecipient));
			}
			foreach (IntPtr ptr in lAttachPtrs)
			{
				Marshal.DestroyStructure(ptr, typeof(MapiFileDesc));
			}

			if (message.lpRecips != IntPtr.Zero)
				Marshal.FreeHGlobal(message.lpRecips);

			if (message.lpFileDesc != IntPtr.Zero)
				Marshal.FreeHGlobal(message.lpFileDesc);
			if (error != null)
				throw new Exception(error);
		}

		/// <summary>
		/// Maps a Simple MAPI return code to a short English text for the exception thrown by
		/// SendMAPI; any code not listed gives an empty string.
		/// </summary>
		static string MapiError(uint errorCode)
		{
			uint status = errorCode;
			switch (status)
			{
				case MAPI.SUCCESS_SUCCESS:
					return "Succes";
				case MAPI.MAPI_E_USER_ABORT:
					return "User abort";
				case MAPI.MAPI_E_FAILURE:
					return "Failure";
				case MAPI.MAPI_E_LOGIN_FAILURE:
					return "Login failure";
				case MAPI.MAPI_E_DISK_FULL:
					return "Disk full";
				case MAPI.MAPI_E_INSUFFICIENT_MEMORY:
					return "Insufficient memory";
				case MAPI.MAPI_E_BLK_TOO_SMALL:
					return "Blk too small";
				case MAPI.MAPI_E_TOO_MANY_SESSIONS:
					return "To many sessions";
				case MAPI.MAPI_E_TOO_MANY_FILES:
					return "To many files";
				case MAPI.MAPI_E_TOO_MANY_RECIPIENTS:
					return "To many recipients";
				case MAPI.MAPI_E_ATTACHMENT_NOT_FOUND:
					return "Attachment not found";
				case MAPI.MAPI_E_ATTACHMENT_OPEN_FAILURE:
					return "Attachment open failure";
				case MAPI.MAPI_E_ATTACHMENT_WRITE_FAILURE:
					return "Attachment write failure";
				case MAPI.MAPI_E_UNKNOWN_RECIPIENT:
					return "Unknown recipient";
				case MAPI.MAPI_E_BAD_RECIPTYPE:
					return "Bad recipient type";
				case MAPI.MAPI_E_NO_MESSAGES:
					return "No messages";
				case MAPI.MAPI_E_INVALID_MESSAGE:
					return "Inavalid message";
				case MAPI.MAPI_E_TEXT_TOO_LARGE:
					return "Text too large";
				case MAPI.MAPI_E_INVALID_SESSION:
					return "Invalid session";
				case MAPI.MAPI_E_TYPE_NOT_SUPPORTED:
					return "Type not supported";
				case MAPI.MAPI_E_AMBIGUOUS_RECIPIENT:
					return "Ambigous recipient";
				case MAPI.MAPI_E_MESSAGE_IN_USE:
					return "Message in use";
				case MAPI.MAPI_E_NETWORK_FAILURE:
					return "Network failure";
				case MAPI.MAPI_E_INVALID_EDITFIELDS:
					return "Invalid editfields";
				case MAPI.MAPI_E_INVALID_RECIPS:
					return "Invalid recipients";
				case MAPI.MAPI_E_NOT_SUPPORTED:
					return "Not supported";
			}
			return "";
		}

		/// <summary>
		/// Simple MAPI flag and error values and the MAPI32.DLL imports. Some errors have two names
		/// with the same value, e.g. MAPI_E_LOGIN_FAILURE and MAPI_E_LOGON_FAILURE are both 3.
		/// </summary>
		static class MAPI
		{
			internal const uint MAPI_LOGON_UI = 0x00000001;
			internal const uint MAPI_DIALOG = 0x00000008;
			internal const uint MAPI_NEW_SESSION = 0x00000002;
			internal const uint PR_TRANSPORT_MESSAGE_HEADERS = 0x7D001E;
			internal const uint PR_BODY = 0x1000001E;
			internal const uint PR_BODY_HTML = 0x1013001E;
			internal const uint PR_HTML = 0x10130102;
			internal const uint SUCCESS_SUCCESS = 0;
			internal const uint MAPI_USER_ABORT = 1;
			internal const uint MAPI_E_USER_ABORT =1;
			internal const uint MAPI_E_FAILURE = 2;
			internal const uint MAPI_E_LOGIN_FAILURE =3;
			internal const uint MAPI_E_LOGON_FAILURE= 3;
			internal const uint MAPI_E_DISK_FULL = 4;
			internal const uint MAPI_E_INSUFFICIENT_MEMORY = 5;
			internal const uint MAPI_E_BLK_TOO_SMALL= 6;
			internal const uint MAPI_E_TOO_MANY_SESSIONS = 8;
			internal const uint MAPI_E_TOO_MANY_FILES = 9;
			internal const uint MAPI_E_TOO_MANY_RECIPIENTS = 10;
			internal const uint MAPI_E_ATTACHMENT_NOT_FOUND =11;
			internal const uint MAPI_E_ATTACHMENT_OPEN_FAILURE = 12;
			internal const uint MAPI_E_ATTACHMENT_WRITE_FAILURE= 13;
			internal const uint MAPI_E_UNKNOWN_RECIPIENT =14;
			internal const uint MAPI_E_BAD_RECIPTYPE = 15;
			internal const uint MAPI_E_NO_MESSAGES =16;
			internal const uint MAPI_E_INVALID_MESSAGE =17;
			internal const uint MAPI_E_TEXT_TOO_LARGE =18;
			internal const uint MAPI_E_INVALID_SESSION =19;
			internal const uint MAPI_E_TYPE_NOT_SUPPORTED =20;
			internal const uint MAPI_E_AMBIGUOUS_RECIPIENT =21;
			internal const uint MAPI_E_AMBIG_RECIP =21;
			internal const uint MAPI_E_MESSAGE_IN_USE =22;
			internal const uint MAPI_E_NETWORK_FAILURE =23;
			internal const uint MAPI_E_INVALID_EDITFIELDS =24;
			internal const uint MAPI_E_INVALID_RECIPS =25;
			internal const uint MAPI_E_NOT_SUPPORTED =26;

			[DllImport("MAPI32.DLL", EntryPoint = "MAPILogon", CharSet = CharSet.Ansi)]
			internal static extern uint Logon(IntPtr ulUIParam,
				string lpszProfileName,
				string lpszPassword,
				uint flFlags, uint ulReserved, ref IntPtr lplhSession);


			/// <summary>
			/// ANSI and stdcall, so the string fields of MapiMessage, MapiRecipient and
			/// MapiFileDesc are marshaled as ANSI char pointers.
			/// </summary>
			[DllImport("MAPI32.dll", EntryPoint = "MAPISendMail", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
			internal static extern uint MAPISendMail(IntPtr lhSession, uint ulUIParams,
			   ref MapiMessage lpMapiMessage, uint flags, uint ulReserved);

			[DllImport("MAPI32.DLL", EntryPoint = "MAPILogoff", CharSet = CharSet.Ansi)]
			public static extern uint Logoff(IntPtr lhSession,
				IntPtr ulUIParam,
				uint flFlags,
				uint ulReserved);

			[DllImport("MAPI32.DLL", EntryPoint = "HrSetOneProp@8", ExactSpelling = true, CharSet = CharSet.Ansi,
			CallingConvention = CallingConvention.StdCall)]
			internal static extern void HrSetOneProp(IntPtr pmp, IntPtr pprop);

			[DllImport("MAPI32.DLL", EntryPoint = "MAPIFreeBuffer@4", CharSet = CharSet.Ansi)]
			internal static extern void MAPIFreeBuffer(IntPtr lpBuffer);


			// init MAPI library
			[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
			internal static extern int MAPIInitialize(IntPtr lpMapiInit);

			[DllImport("MAPI32.DLL", CharSet = CharSet.Ansi)]
			internal static extern void MAPIUninitialize();

			//get one prop
			[System.Runtime.InteropServices.DllImport("MAPI32.DLL", EntryPoint = "HrGetOneProp@12", CharSet =
			System.Runtime.InteropServices.CharSet.Ansi)]
			internal static extern void HrGetOneProp(
			  System.IntPtr pmp, // IMsgStore
			  uint ulPropTag,
			  out System.IntPtr ppProp); // SPropValue

		}

		private enum PropertyType : int
		{
			String = 0,
			Long = 1
		}

		private struct SPropValue
		{
			public ulong ulPropTag;
			public ulong dwAlignPad;
			public long Value;
		}

		/// <summary>
		/// Sequential layout that StructureToPtr writes into the unmanaged array. The field order
		/// has to match the native Simple MAPI file descriptor, so it must not be reordered.
		/// </summary>
		private struct MapiFileDesc
		{
			public uint ulReserved;
			public uint flFlags;
			public uint nPosition;
			public string lpszPathName;
			public string lpszFileName;
			public IntPtr lpFileType;
		}

		/// <summary>
		/// Passed by ref to MAPISendMail. lpRecips and lpFileDesc point to arrays of nRecipCount
		/// and nFileCount entries; both pointers stay zero when their count is zero.
		/// </summary>
		private struct MapiMessage
		{
			public uint ulReserved;
			public string lpszSubject;
			public string lpszNoteText;
			public string lpszMessageType;
			public string lpszDateReceived;
			public string lpszConversationID;
			public uint flFlags;
			public IntPtr lpOriginator;
			public uint nRecipCount;
			public IntPtr lpRecips;
			public uint nFileCount;
			public IntPtr lpFileDesc;
		}

		/// <summary>
		/// One entry of the recipient array. SendMAPI sets only ulRecipClass and lpszAddress, and
		/// leaves the name and entry id null.
		/// </summary>
		private struct MapiRecipient
		{
			public uint ulReserved;
			public uint ulRecipClass;
			public string lpszName;
			public string lpszAddress;
			public uint ulEIDSize;
			public string lpEntryID;
		}

		/// <summary>
		/// Named values for the recipient classes that SendMAPI writes as the literals 1, 2 and 3.
		/// </summary>
		enum MapiRecipientType : uint
		{
			Orig = 0,
			To = 1,
			Cc = 2,
			Bcc = 3
		}

		#endregion
		//================================

		private static string ReplaceTemplates(ConfigParams emailP, string withTempl, bool enableDirFileChars, bool replaceATT)
		{
			// Null gives "" and empty text is returned unchanged. Otherwise %DATE%, %TIME%,
			// %WSNAME% and %USERNAME% are replaced first. The '/' and ':' in the format strings
			// are culture separators, so the exact text depends on the current culture.
			if (withTempl == null)
			{
				return "";
			}
			if (withTempl.Length == 0)
			{
				return withTempl;
			}
			string result = withTempl;
			string dateText = DateTime.Now.ToString("yyyy/MM/dd");
			string timeText = DateTime.Now.ToString("HH:mm:ss");
			result = result.Replace("%DATE%", dateText);
			result = result.Replace("%TIME%", timeText);
			result = result.Replace("%WSNAME%", Environment.MachineName);
			result = result.Replace("%USERNAME%", Environment.UserName);
			// Sanitizing runs after the date and time have been inserted, so their separators also
			// become '_'. It runs before %ATTNAME%, so the attachment name is inserted unchanged.
			// SendEMail always passes true for both flags.
			if (!enableDirFileChars)
			{
				char[] invalidChars = new char[] { '\\', '/', '*', '?', '<', '>', '|', ':' };
				foreach (char ch in invalidChars)
				{
					result = result.Replace(ch, '_');
				}
			}
			// %ATTCOUNT% is the number of attachment entries at call time, so after zipping it is
			// 1; with a null list it becomes "".
			string attName = emailP.GetAttName();
			if (replaceATT)
			{
				result = result.Replace("%ATTNAME%", attName);
				result = result.Replace("%ATTCOUNT%", emailP.attachments != null ? emailP.attachments.Count.ToString() : "");
			}
			return result;
		}

		private static bool ValidAddresses(string emails)
		{
			if (emails.Length == 0)
			{
				return true;
			}
			string[] addrs = emails.Split(new char[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries);
			foreach (string addr in addrs)
			{
				bool valid = false;
				try
				{
					valid = emailValidator.IsMatch(addr);
				}
				catch
				{
				}
				if (!valid)
				{
					return false;
				}
			}
			return true;
		}

		//================================
		/// <summary>
		///     Gets or sets the e-mail settings as XML.
		/// </summary>
		public string XML
		{
			// Reads and writes the settings control's XML; returns "" and ignores writes when
			// there is no control, as the other forwarding properties below do with their own
			// defaults.
			get
			{
				if (emailSettings != null)
				{
					return emailSettings.XML;
				}
				return "";
			}
			set
			{
				if (emailSettings != null)
				{
					emailSettings.XML = value;
				}
			}
		}
		//================================
		public Point BodyPos
		{
			get
			{
				if (emailSettings != null)
				{
					return emailSettings.BodyPos;
				}
				return new Point(0, 0);
			}
			set
			{
				if (emailSettings != null)
				{
					emailSettings.BodyPos = value;
				}
			}
		}
		//================================
		public Size BodySize
		{
			get
			{
				if (emailSettings != null)
				{
					return emailSettings.BodySize;
				}
				return new Size(0, 0);
			}
			set
			{
				if (emailSettings != null)
				{
					emailSettings.BodySize = value;
				}
			}
		}
		//================================
		public bool BodyMaximized
		{
			get
			{
				if (emailSettings != null)
				{
					return emailSettings.BodyMaximized;
				}
				return false;
			}
			set
			{
				if (emailSettings != null)
				{
					emailSettings.BodyMaximized = value;
				}
			}
		}
		//================================
		public string EbxBodyHtml
		{
			get
			{
				if (emailSettings != null)
				{
					return emailSettings.EbxBodyHtml;
				}
				return "";
			}
			set
			{
                if (emailSettings != null)
				{
					emailSettings.EbxBodyHtml = value;
				}
			}
		}
		//================================

		public string[] HistoryTO
		{
            // Returns null, not an empty array, when there is no settings control; HistoryCC and
            // HistoryBCC do the same.
            get
			{
				if (emailSettings != null)
				{
					return emailSettings.HistoryTO;
				}
				return null;
			}
			set
			{
                if (emailSettings != null)
				{
					emailSettings.HistoryTO = value;
				}
			}
		}
		//================================

		public string[] HistoryCC
		{
            get
			{
				if (emailSettings != null)
				{
					return emailSettings.HistoryCC;
				}
				return null;
			}
			set
			{
                if (emailSettings != null)
				{
					emailSettings.HistoryCC = value;
				}
			}
		}
		//================================

		public string[] HistoryBCC
		{
            get
			{
				if (emailSettings != null)
				{
					return emailSettings.HistoryBCC;
				}
				return null;
			}
			set
			{
                if (emailSettings != null)
				{
					emailSettings.HistoryBCC = value;
				}
			}
		}
		//================================
		public bool IsDirty
		{
			// Read-only, because the dirty state belongs to the settings control.
			get
			{
				if (emailSettings != null)
				{
					return emailSettings.IsDirty;
				}
				return false;
			}
		}
		//================================
		public bool IsConfig
		{
			get
			{
				if (emailSettings != null)
				{
					return emailSettings.IsConfig;
				}
				return false;
			}
			set
			{
				if (emailSettings != null)
				{
					emailSettings.IsConfig = value;
				}
			}
		}
		//================================
		public bool ShowAbout
		{
			get
			{
				if (emailSettings != null)
				{
					return emailSettings.ShowAbout;
				}
				return false;
			}
			set
			{
				if (emailSettings != null)
				{
					emailSettings.ShowAbout = value;
				}
			}
		}
		//================================
		public string AppTitle
		{
			get
			{
				if (emailSettings != null)
				{
					return emailSettings.AppTitle;
				}
				return "";
			}
			set
			{
				if (emailSettings != null)
				{
					emailSettings.AppTitle = value;
				}
			}
		}
		//================================
		public string AppVersion
		{
			// Unlike AppTitle, which falls back to "", this property returns null when there is no
			// control.
			get
			{
				if (emailSettings != null)
				{
					return emailSettings.AppVersion;
				}
				return null;
			}
			set
			{
				if (emailSettings != null)
				{
					emailSettings.AppVersion = value;
				}
			}
		}

		private string GetZip(List<string> files, bool createZip, string zipPath, string zipDescription)
		{
			// Returns "" when there are no files or zipPath is empty; callers read "" as "no zip".
			// An existing zip is reused as it is when createZip is false, and is otherwise deleted
			// and rebuilt.
			if (files == null) { return ""; };
			if (files.Count == 0) { return ""; };
			if (zipPath == "") { return ""; };
			if (File.Exists(zipPath) && !createZip) { return zipPath; }
			if (File.Exists(zipPath))
			{
				File.Delete(zipPath);
			}
			FileStream fs = File.Create(zipPath);
			// A null or empty description gets the default text, which is written as the archive
			// comment.
			if (zipDescription == null) { zipDescription = "Generated by MSEMail"; }
			if (zipDescription == "") { zipDescription = "Generated by MSEMail"; }
			using (ZipStorer zip = ZipStorer.Create(fs, zipDescription))
			{
				if (zip == null) { return ""; };
				zip.EncodeUTF8 = true;
				// Each file is stored deflated under its bare file name, with UTF-8 names, so
				// files from different folders end up side by side at the root of the archive.
				foreach (string file in files)
				{
					string name = Path.GetFileName(file);
					zip.AddFile(ZipStorer.Compression.Deflate, file, name, Path.GetFileName(file));
				}

			}
			return zipPath;
		}

		//================================
		/// <summary>
		/// Send e-mail based on a combination of a *.xml content and information provided on run-time.
		/// Example of xml can be taken from "TemplateDirect.xml"
		/// </summary>
		/// <param name="XMLcontent">string containing the content of TemplateDirect.xml</param>
		/// <param name="ebxContent">HTML body</param>
		/// <param name="addAttachments">Attachments (full path names)</param>
		/// <param name="displayNames">Attachments (display names)</param>
		public void SendEMail(string XMLcontent, string ebxContent, string[] addAttachments, string[] displayNames, string zipPath, bool useOLMapi)
		{
			MSEmailInterface.MSEMailError err = MSEmailInterface.MSEMailError.isOK;
			// The configuration is checked from the XML alone, before the runtime attachments are
			// merged. Only the three SMTP errors below stop a send; any other error is ignored
			// here.
			err = this.GetEMailError(XMLcontent);

			ConfigParams tmp = new ConfigParams();
			tmp.LoadXml(XMLcontent);
			tmp.bodyHtml = ebxContent;
			tmp.GetAdressesFromFiles();
			if (addAttachments != null)
			{
				foreach (string attachm in addAttachments)
				{
					tmp.attachments.Add(attachm);
				}
			}
			if (displayNames != null)
			{
				foreach (string dname in displayNames)
				{
					tmp.attDisplayNames.Add(dname);
				}
			}
			// Zipping happens only without the interactive settings dialog, i.e. when the original
			// mail dialog is used or the send is non-interactive. createZip is !zipped, so a
			// configuration already marked zipped reuses an existing file. On success the
			// attachment list becomes just the zip path.
			if (tmp.bUseOriginalEMailDlg || (!tmp.bInteractive))
			{
					
				if (tmp.zip)
				{
					zipPath = GetZip(tmp.attachments, !tmp.zipped, zipPath, "");
					if (zipPath != "")
					{
						tmp.RemoveAttachments();
						tmp.attachments.Add(zipPath);
						tmp.zipped = true;
					}

				}
			}
			// Templates are expanded after the attachment list is final, so %ATTCOUNT% reflects
			// the zip: three files zipped give 1.
			tmp.bodyHtml = ReplaceTemplates(tmp, tmp.bodyHtml, true, true);
			tmp.bodyText = ReplaceTemplates(tmp, tmp.bodyText, true, true);
			tmp.subject = ReplaceTemplates(tmp, tmp.subject, true, true);
			// Each engine check is a separate if; emailEngine holds one value, so one branch runs.
			// For the Redemption engine nothing is sent while UseRedemption(false) is in effect.
			if (tmp.emailEngine == MSEmailInterface.EmailEngine.Redemption)
			{
				SendRedemption(tmp, zipPath, false);
			}
			if (tmp.emailEngine == MSEmailInterface.EmailEngine.LotusNotes)
			{

				if (tmp.isHtmlBody)
				{
					SendLotusHtml(tmp, zipPath);
				}
				else
				{
					SendLotusPlainText(tmp, zipPath);
				}

			}
			if (tmp.emailEngine == MSEmailInterface.EmailEngine.Smtp)
			{
				bool ok = true;
				if (err == MSEmailInterface.MSEMailError.SmtpAddrInvalid) { ok = false; };
				if (err == MSEmailInterface.MSEMailError.SmtpPortInvalid) { ok = false; };
				if (err == MSEmailInterface.MSEMailError.SmtpServerInvalid) { ok = false; };
				if (ok)
				{
					SendSmtp(tmp, zipPath);
				}
			}
			if (tmp.emailEngine == MSEmailInterface.EmailEngine.MAPI)
			{

				// useOLMapi routes the MAPI engine through Outlook and Redemption instead of
				// Simple MAPI.
				if (useOLMapi)
				{
					SendRedemption(tmp, zipPath, true);
				}
				else
				{
					SendMAPI(tmp, zipPath);
				}

			}
		}
		//================================
		public string DefaultEmailEngineName
		{
			// The default mail client from the default value of SOFTWARE\Clients\Mail. The current
			// user's setting wins over the machine-wide one, and "" means neither is set.
			get
			{
				string eml = "";
				string l1 = "";
				string l2 = "";
				using (RegistryKey resultKey1 = Registry.LocalMachine.OpenSubKey("SOFTWARE\\Clients\\Mail"))
				{
					if (resultKey1 != null)
					{
						l1 = (string)resultKey1.GetValue("");
						resultKey1.Close();
					}
				}
				using (RegistryKey resultKey2 = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Clients\\Mail"))
				{
					if (resultKey2 != null)
					{
						l2 = (string)resultKey2.GetValue("");
						resultKey2.Close();
					}
				}
				if (l2 != null && l2.Length > 0)
				{
					eml = l2;
				}
				if (eml.Length == 0 && l1 != null && l1.Length > 0)
				{
					eml = l1;
				}
				return eml;
			}
		}
		//================================




		public bool GetShowSendEMailSettings(string XMLcontent)
		{
			// For Lotus Notes and SMTP the original mail dialog is forced off, so the result is
			// just bInteractive. For the other engines it is true only when interactive and not
			// using the original dialog.
			ConfigParams tmp = new ConfigParams();
			tmp.LoadXml(XMLcontent);
			bool res = false;
			if (tmp.emailEngine == MSEmailInterface.EmailEngine.LotusNotes || tmp.emailEngine == MSEmailInterface.EmailEngine.Smtp)
			{
				tmp.bUseOriginalEMailDlg = false;
			};
			if (tmp.bInteractive && !tmp.bUseOriginalEMailDlg)
			{
				res = true;
			}
			return res;
		}

		public MSEmailInterface.EmailEngine GetEmailEngine(string XMLcontent)
		{
			ConfigParams tmp = new ConfigParams();
			tmp.LoadXml(XMLcontent);
			return tmp.emailEngine;
		}

		public string DefaultXmlContent
		{

			get
			{
				// The XML of a freshly constructed ConfigParams, i.e. its defaults.
				ConfigParams tmp = new ConfigParams();
				return tmp.GetXml();
			}
		}
		//================================
		public MSEmailInterface.MSEMailError GetEMailError(string XMLcontent)
		{
			// Checks run in a fixed order and the first failure is returned. With no recipients
			// and no subject, the result is NoRecipients. An HTML body is not checked for content.
			ConfigParams tmp = new ConfigParams();
			tmp.LoadXml(XMLcontent);

			if (tmp.to.Length == 0)
			{
				return MSEmailInterface.MSEMailError.NoRecipients;
			}
			if (!ValidAddresses(tmp.to))
			{
				return MSEmailInterface.MSEMailError.ToAddrInvalid;
			}
			if (!ValidAddresses(tmp.cc))
			{
				return MSEmailInterface.MSEMailError.CCAddrInvalid;
			}
			if (!ValidAddresses(tmp.bcc))
			{
				return MSEmailInterface.MSEMailError.BCCAddrInvalid;
			}
			if (tmp.subject.Length == 0)
			{
				return MSEmailInterface.MSEMailError.NoSubject;
			}
			if ((!tmp.isHtmlBody) && (tmp.bodyText.Length == 0))
			{
				return MSEmailInterface.MSEMailError.NoBody;
			}
			// smtp
			if (tmp.emailEngine == MSEmailInterface.EmailEngine.Smtp)
			{
				// The SMTP server must be at least two characters after trimming. The sender
				// address goes through ValidAddresses, so an empty one passes.
				if (tmp.smtpServer.Trim().Length < 2)
				{
					return MSEmailInterface.MSEMailError.SmtpServerInvalid;
				};
				bool ok = ValidAddresses(tmp.smtpAddress.Trim());
				if (!ok)
				{
					return MSEmailInterface.MSEMailError.SmtpAddrInvalid;
				}
				// The port must be at least two characters and parse with Convert.ToInt32. "25"
				// passes, while "9" fails the length test and "2x" fails the parse.
				if(tmp.smtpPort.Trim().Length < 2){
					return MSEmailInterface.MSEMailError.SmtpPortInvalid;
				}
				bool isPortOK = false;
					try
					{
						Convert.ToInt32(tmp.smtpPort);
						isPortOK = true;
					}
					catch
					{
						
					}
				if (!isPortOK)
				{
					return MSEmailInterface.MSEMailError.SmtpPortInvalid;
				}

			}
			// LotusNotes
			if (tmp.emailEngine == MSEmailInterface.EmailEngine.LotusNotes)
			{
				// Lotus Notes needs a server name, a database file and a password, checked in that
				// order.
				if (tmp.lotusServerName.Length == 0)
				{
					return MSEmailInterface.MSEMailError.LotusServerInvalid;
				}
				if (tmp.lotusDatabaseFile.Length == 0)
				{
					return MSEmailInterface.MSEMailError.LotusDatabaseInvalid;
				}
				if (tmp.lotusPassword.Length == 0)
				{
					return MSEmailInterface.MSEMailError.LotusPasswordInvalid;
				}
			}

			return MSEmailInterface.MSEMailError.isOK;
		}

		public void Dispose()
		{
			// Exceptions from disposing the settings control are swallowed, so Dispose does not
			// throw.
			if (emailSettings != null)
			{
				try
				{
					emailSettings.Dispose();
				}
				catch
				{
				}
			}
			// sess is static, so this clears it for every instance; the Lotus senders create a new
			// session when it is null.
			if (sess != null)
			{
				sess = null;
			}
		}



		/// <summary>
		/// Exposes the settings control itself so the host can place it in its own form.
		/// </summary>
		public Control SettingsControl
		{
			get
			{
				return emailSettings;
			}
		}


		/// <summary>
		/// Sets the static flag that enables both Redemption paths for all instances.
		/// </summary>
		public void UseRedemption(bool value)
		{
			useRedemption = value;
		}


		/// <summary>
		/// Sets a static flag shared by all instances; the sending code shown chooses Lotus Notes
		/// by emailEngine.
		/// </summary>
		public void UseLotusNotes(bool value)
		{
			useLotusNotes = value;
		}



		/// <summary>
		/// Forwards to the settings control and returns false when there is none.
		/// </summary>
		public bool ShowLotusSendingOption
		{
			get
			{
				if (emailSettings != null)
				{
					return emailSettings.ShowLotusSendingOption;
				}
				return false;
			}
			set
			{
				if (emailSettings != null)
				{
					emailSettings.ShowLotusSendingOption = value;
				}
			}
		}

		/// <summary>
		/// Reads only the zip flag from the XML; no archive is created here.
		/// </summary>
		public bool ZipAttachments(string XMLcontent)
		{
			ConfigParams tmp = new ConfigParams();
			tmp.LoadXml(XMLcontent);
			return tmp.zip;
		}
	}
	#endregion
}
