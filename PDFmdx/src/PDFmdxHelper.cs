/*
 * Runs PDF files through extraction templates. InitEngine picks a text engine. ProcessFile then
 * finds the first template/layout whose match succeeds, may cut the document into parts (merging
 * parts that share a key) and calls itself on each part, and finally writes the extracted area
 * values into a copied output PDF, CSV/XLS/IDX index files and XML. Every failure goes through
 * HandleError, which copies the input into an error folder, appends a log line and can send a
 * notification email. The static crtEngine name is the only shared state; InitEngine sets it again
 * at the start of ProcessFile, GetMatchingTemplate and Split. Placeholders written as %AREA-name%
 * are filled case-insensitively by ReplaceField, and any left over are removed by
 * TrimUnsolvedFields.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing.Printing;
using System.Security.Cryptography;
using System.Xml;
using System.Web;

namespace PDFmdx
{
	/// <summary>
	/// This class contains static methods which can be used to drag PDFmdx applications.
	/// </summary>
	public class PDFmdxHelper
	{
		/// <summary>
		/// Trims text in parenthesis
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string TrimPerc(string text)
		{
			// Uses the last '(' and the last ')' in the text, so only the final parenthesised
			// group is kept. For example, "Invoice (A4)" gives pos 8 and pose 11, and the result
			// is "A4".
			int pos = text.LastIndexOf('(');
			int pose = text.LastIndexOf(')');

			// A '(' at index 0 never triggers trimming, because the test is strictly greater than
			// zero. Text where the last ')' comes before the last '(' is returned unchanged, as is
			// text missing either bracket.
			if( 0 < pos && pos < pose )
				text = text.Substring( pos + 1, (pose - pos) - 1 );
			
			return text;
		}

		/// <summary>
		/// Removes unprocessed fields from the email template
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		private static string TrimUnsolvedFields( string s )
		{
			// Removes every %area-...% token that still has a closing '%'. For example,
			// "A%AREA-x%B" gives pos 1 and pose 8, and the result is "AB".
			int pos = -1;
			string ft = "%area-";

			// The search runs on a lowercased copy so that %AREA-, %Area- and %area- all match.
			// The index found is then used to cut the string itself.
			while( (pos = s.ToLower().IndexOf( ft )) >= 0 )
			{
				// The search starts at pos + 1 so the opening '%' is not taken as its own closing
				// mark. If no closing '%' follows, the loop stops and the rest of the text stays
				// as it is.
				int pose = s.IndexOf( '%', pos + 1);
				if( pose > pos )
					s = s.Substring( 0, pos ) + s.Substring( pose + 1 );
				else
					break;
			}

			return s;
		}

		/// <summary>
		/// Called when an error occured
		/// </summary>
		/// <param name="file">file with errors</param>
		/// <param name="errFolder">the folder were the files should moved</param>
		/// <param name="errLog">the path of the log file</param>
		/// <param name="error">the error to be processed</param>
		/// <param name="dataOnly">dataOnly option</param>
		/// <param name="replacePath">alternative file name</param>
		/// <param name="primary">indicates whether we processing the initial file or a generated one</param>
		/// <param name="count">indicates whether to add an unique suffix to the log file</param>
		private static void HandleError( string file, string errFolder, string errLog, string error, bool dataOnly, string replacePath, bool primary, bool count )
		{
			// All of the error handling depends on a non-empty error folder. With an empty
			// errFolder, nothing is copied, logged, deleted or emailed, and the call does nothing.
			if( errFolder.Length > 0 )
			{
				string error2 = "";

				// copy the file in the errors folder
				string path = errFolder + "\\" + Path.GetFileName( file );
				// For a generated (non-primary) file with a replacement path, the copy in the
				// error folder takes the replacement file's name rather than the temporary part's
				// name.
				if( !primary && replacePath.Length > 0 )
					path = errFolder + "\\" + Path.GetFileName( replacePath );
				try
				{
					// generate an unique file name
					if( count )
					{
						// Only when count is true does an existing copy get kept. The loop tries
						// name_1, name_2 and so on until a free name turns up. For example, with
						// "err\a.pdf" already present, it tries "err\a_1.pdf" next.
						if( File.Exists( path ) )
						{
							for( int i = 1; true; i++ )
							{
								string ppp = Path.Combine( Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_" + i.ToString() + Path.GetExtension(path) );
								if( !File.Exists( ppp ) )
								{
									path = ppp;
									break;
								}
							}
						}
					}
					// The overwrite flag means that, when count is false, a copy left by an
					// earlier error with the same name is replaced.
					File.Copy( file, path, true );

					// log this error
					string fp = file;
					if( !primary && replacePath.Length > 0 )
						fp = replacePath;
					// Each log entry is one UTF-8 line: local timestamp, file name (not path) and
					// the error text, separated by ';'.
					string s1 = DateTime.Now.ToString() + ";" + Path.GetFileName( fp ) + ";" + error + "\r\n";
					File.AppendAllText( errLog, s1, System.Text.Encoding.UTF8 );

					// delete the file after move
					if( !primary )
					{
						if( File.Exists( file ) )
							File.Delete( file );
					}

					// delete the generated file after move
					if( !dataOnly )
					{
						// Outside data-only mode, the file at replacePath is also removed when it
						// exists.
						if( File.Exists( replacePath ) )
							File.Delete( replacePath );
					}
				}
				catch( Exception exc )
				{
					// A failure while copying, logging or deleting is not thrown. It is kept in
					// error2 so it can be appended to the notification email body below.
					error2 = DateTime.Now.ToString() + ";" + file + ";" + exc.Message + "\r\n";
				}

				// send the email message
				try
				{
					// The notification needs the setting "send-error-emails" to be exactly "true"
					// and an error.erx template in the email base folder. Any exception inside
					// this block is swallowed, so HandleError never fails because of email
					// problems.
					if( Settings.GetValue( "send-error-emails", "false" ) == "true" )
					{
						if( File.Exists( EmailSettings.BaseFolder + "\\error.erx" ) )
						{
							EmailSettings es = new EmailSettings();
							// The name is cleared before the template is loaded. A message is only
							// sent when the loaded template has at least one To address.
							es.Name = "";
							es.LoadTemplate();

							if( es.To != null && es.To.Length > 0 )
							{
								// An error has no extraction results, so all %AREA-...% fields are
								// stripped first, before the general placeholders below are
								// replaced.
								es.Subject = TrimUnsolvedFields( es.Subject );
								es.TextBody = TrimUnsolvedFields( es.TextBody );
								es.HtmlBody = TrimUnsolvedFields( es.HtmlBody );

								// replace general parameters
								string date = DateTime.Now.ToString( "yyyy/MM/dd");
								es.Subject = es.Subject.Replace( "%DATE%", date );
								es.TextBody = es.TextBody.Replace( "%DATE%", date );
								es.HtmlBody = es.HtmlBody.Replace( "%DATE%", date );
								// The "hh" format gives the hour on a 12-hour clock without an
								// AM/PM marker.
								string time = DateTime.Now.ToString( "hh:mm:ss");
								es.Subject = es.Subject.Replace( "%TIME%", time );
								es.TextBody = es.TextBody.Replace( "%TIME%", time );
								es.HtmlBody = es.HtmlBody.Replace( "%TIME%", time );
								string username = Environment.UserName;
								es.Subject = es.Subject.Replace( "%USERNAME%", username );
								es.TextBody = es.TextBody.Replace( "%USERNAME%", username );
								es.HtmlBody = es.HtmlBody.Replace( "%USERNAME%", username );
								string wsname = Environment.MachineName;
								es.Subject = es.Subject.Replace( "%WSNAME%", wsname );
								es.TextBody = es.TextBody.Replace( "%WSNAME%", wsname );
								es.HtmlBody = es.HtmlBody.Replace( "%WSNAME%", wsname );
								string fname = Path.GetFileNameWithoutExtension( file );
								es.Subject = es.Subject.Replace( "%FILENAME%", fname );
								es.TextBody = es.TextBody.Replace( "%FILENAME%", fname );
								es.HtmlBody = es.HtmlBody.Replace( "%FILENAME%", fname );
								// In data-only mode the path shown is the replacement path;
								// otherwise it is the failing input file.
								es.Subject = es.Subject.Replace( "%FILEPATH%", dataOnly ? replacePath : file );
								es.TextBody = es.TextBody.Replace( "%FILEPATH%", dataOnly ? replacePath : file );
								es.HtmlBody = es.HtmlBody.Replace( "%FILEPATH%", dataOnly ? replacePath : file );

								// replace error message
								error += "\r\n";
								if( error2.Length > 0 )
									error += error2 + "\r\n";
								es.HtmlBody = es.HtmlBody.Replace( "%EMAIL-ERRORS%", error );
								es.TextBody = es.TextBody.Replace( "%EMAIL-ERRORS%", error );

								// add attachements
								List<string> attachements = new List<string>( es.Attachments );
								// the file which generate the error
								if( File.Exists( path ) )
								{
									attachements.Add( path );
								}

								// the contents of the error
								string ef = Path.GetTempPath() + "\\PDFmdxErrors.txt";
								try
								{
									if( File.Exists( ef ) )
										File.Delete( ef );
									File.WriteAllText( ef, error );
									attachements.Add( ef );
								}
								catch {}

								// load smtp parameters
								int port = 25;
								// The sender is the global "email-address" setting, unless the
								// error template sets CustomFrom.
								string mailFrom = Settings.GetValue( "email-address", "");
								if( es.CustomFrom )
									mailFrom = es.From;
								// TryParse always assigns its out value, so a non-numeric
								// "smtp-port" setting leaves port at 0 rather than 25. The stored
								// SMTP password is passed through Decrypt before use.
								int.TryParse( Settings.GetValue( "smtp-port", "25"), out port );

								// send email message
								es.SendSMPTMessage( Settings.GetValue( "smtp-server", ""), 
									mailFrom, Settings.GetValue( "email-user", ""), 
									Decrypt(Settings.GetValue( "email-password", "")), 
									port, Settings.GetValue( "ssl-encryption", "false") == "true", es.To, es.Cc, 
									es.Bcc, es.Subject, es.HtmlBody, es.TextBody,
									attachements.ToArray() );
							}
						}
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Encode a password
		/// </summary>
		/// <param name="strText"></param>
		/// <returns></returns>
		public static string Crypt( string strText ) 
		{ 
			// Encrypts with DES, using the first eight characters of a fixed string as the key and
			// a fixed 8-byte IV, and returns the cipher text as Base64. Decrypt uses the same key
			// text and IV, so both must change together or stored passwords stop decrypting.
			String sEncryptionKey = "ENCRYPTION-KEY"; 
			byte[] bytValue ; 
			byte[] bytKey = new byte[20]; 
			byte[] IV = new byte[] { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF }; 
		
			try 
			{ 
				// The key is the UTF-8 bytes of eight characters. DES needs exactly 8 bytes, so
				// characters that encode to more than one byte would make key creation throw and
				// the method return "".
				bytKey = System.Text.Encoding.UTF8.GetBytes( sEncryptionKey.Substring( 0, 8 ) ); 
				DESCryptoServiceProvider des = new DESCryptoServiceProvider(); 
				bytValue = System.Text.Encoding.UTF8.GetBytes(strText); 
				MemoryStream ms = new MemoryStream(); 
				
				// The CryptoStream in write mode encrypts whatever is written into the memory
				// stream.
				CryptoStream cs = new CryptoStream( ms, des.CreateEncryptor( bytKey, IV ), CryptoStreamMode.Write ); 
				cs.Write( bytValue, 0, bytValue.Length ); 
				// FlushFinalBlock writes the padded last block. Without it, ms would lack the
				// final block and Decrypt would fail on the result.
				cs.FlushFinalBlock(); 
				return System.Convert.ToBase64String(ms.ToArray()); 
			} 
			catch 
			{ 
				// Any failure yields an empty string, which callers cannot tell apart from
				// encrypting an empty input.
				return ""; 
			} 
		}
		/// <summary>
		/// Decode a password.
		/// </summary>
		/// <param name="strText"></param>
		/// <returns></returns>
		public static string Decrypt(String strText) 
		{ 
			// The inverse of Crypt: it decodes Base64, decrypts with the same key text and IV, and
			// reads the bytes back as UTF-8. Text that is not valid Base64, or not produced by
			// Crypt, throws internally and gives "".
			String sDecrKey = "ENCRYPTION-KEY"; 
			byte[] byKey = new byte[20]; 
			byte[] IV = new byte[]{ 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF}; 
			byte[] inputByteArray; 
		
			try 
			{ 
				byKey = System.Text.Encoding.UTF8.GetBytes( sDecrKey.Substring( 0, 8) ); 
				DESCryptoServiceProvider des = new DESCryptoServiceProvider(); 
				// Base64 decoding happens inside the try, so a malformed setting value becomes ""
				// rather than an exception for the SMTP callers.
				inputByteArray = inputByteArray = System.Convert.FromBase64String(strText); 
				MemoryStream ms = new MemoryStream(); 
				CryptoStream cs = new CryptoStream( ms, des.CreateDecryptor( byKey, IV ), CryptoStreamMode.Write ); 
				cs.Write( inputByteArray, 0, inputByteArray.Length ); 
				cs.FlushFinalBlock(); 

				System.Text.Encoding encoding = System.Text.Encoding.UTF8; 
				// UTF-8 mirrors the encoding Crypt used, so non-ASCII passwords round-trip.
				return encoding.GetString(ms.ToArray()); 
			} 
			catch 
			{ 
				return ""; 
			} 
		}


		/// <summary>
		/// Removes invalid characters
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		private static string ReplaceNotAllowed( string name )
		{
			// Each character the platform forbids in file names becomes '_'. For example, on
			// Windows "a/b:c" becomes "a_b_c". The path separator is also forbidden, so extracted
			// values used in paths cannot create extra subfolders.
			char[] chars = Path.GetInvalidFileNameChars();
			foreach( char c in chars )
			{
				name = name.Replace( c, '_' );
			}

			return name;
		}

		/// <summary>
		/// Tests whether an email address is valid
		/// </summary>
		/// <param name="s"></param>
		/// <param name="errors"></param>
		/// <returns></returns>
		private static bool TestValidAddress( string s, List<string> errors )
		{
			// Surrounding spaces are removed before checking, and the trimmed form appears in the
			// error message.
			s = s.Trim();
			bool result = true;

			int pos = -1;
			string ft = "%area-";

			// A %area-...% token still in an address means its field was never filled, so the
			// address is rejected before the syntax check. The loop leaves on its first pass
			// whether or not a closing '%' is found.
			while( (pos = s.ToLower().IndexOf( ft )) >= 0 )
			{
				int pose = s.IndexOf( '%', pos + 1);
				if( pose > pos )
				{
					result = false;
					// One message is appended to the caller's error list per rejected address;
					// this method never clears the list.
					errors.Add( PDFmdx.Resources.emailAddr + " \"" + s + "\" - " + PDFmdx.Resources.areaRep + "."  );
					break;
				}
				else
					break;
			}
			if( result )
			{
				// The syntax check runs only when no unfilled field was found, so each bad address
				// produces at most one message.
				if( !EMailHelper.ValidateAddress( s ) )
				{
					result = false;
					errors.Add( PDFmdx.Resources.emailAddr + " \"" + s + "\" - " + PDFmdx.Resources.syntax + "."  );
				}
			}
			return result;
		}

		/// <summary>
		/// Creates a folder
		/// </summary>
		/// <param name="path"></param>
		public static void CreateFolder( string path )
		{
			// CreateDirectory also creates any missing parent folders. Its exceptions are not
			// caught here; ProcessFile catches them around its calls to report output or data
			// folder errors.
			if( !Directory.Exists( path ) )
			{
				Directory.CreateDirectory( path );
			}
		}

		/// <summary>
		/// Tests email addresses
		/// </summary>
		/// <param name="addresses"></param>
		/// <param name="errors"></param>
		/// <returns></returns>
		private static string[] TestValidAddresses( string[] addresses, List<string> errors )
		{
			List<string> result = new List<string>();

			foreach( string s in addresses )
			{
				if( s.Length > 0 )
				{
					string[] rs = s.Split( new char[]{ ';' }, StringSplitOptions.RemoveEmptyEntries );
					foreach( string ss in rs )
					{
						if( TestValidAddress( ss, errors ) )
						{
							result.Add( ss );
						}
					}
				}
			}

			return result.ToArray();
		}

		/// <summary>
		/// Replaces a field in a string
		/// </summary>
		/// <param name="s"></param>
		/// <param name="field"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		private static string ReplaceField( string s, string field, string value)
		{
			int pos = -1;
			// The token is "%area-" plus the lowercased field name plus "%". For example, field
			// "Total" matches "%AREA-TOTAL%" or "%area-total%" in any letter case.
			string ft = "%area-" + field.ToLower() + "%";

			// Every occurrence is replaced. The search starts again from the beginning each time
			// and runs on a lowercased copy, so positions come from that copy.
			while( (pos = s.ToLower().IndexOf( ft )) >= 0 )
			{
				s = s.Substring( 0, pos ) + value + s.Substring( pos + ft.Length );
			}

			return s;
		}

		/// <summary>
		/// Add overlay and underlay to the file
		/// </summary>
		/// <param name="addUnderlay"></param>
		/// <param name="addOverlay"></param>
		/// <param name="pdfPath"></param>
		/// <param name="underlayPath"></param>
		/// <param name="overlayPath"></param>
		/// <param name="stationeryMethod"></param>
		/// <param name="stationeryPages"></param>
		/// <param name="md"></param>
		/// <returns>error message</returns>
		private static string AddStationery( bool addUnderlay, bool addOverlay, string pdfPath, string underlayPath, string overlayPath, int stationeryMethod, int stationeryPages, string[] md )
		{
			// Returns an empty string on success, or the overlay resource text followed by the
			// exception message. Metadata is written and the file saved even when neither layer is
			// applied.
			string error = "";
			try
			{
				// A missing or empty stationery path quietly turns that layer off instead of
				// causing an error.
				if( underlayPath.Length == 0 || !File.Exists( underlayPath ) )
					addUnderlay = false;
				if( overlayPath.Length == 0 || !File.Exists( overlayPath ) )
					addOverlay = false;
				// The output PDF is opened for writing and saved back to the same path at the end,
				// so stationery and metadata change the output file in place.
				using( PdfNET.PdfDocument doc = PdfNET.PdfDocument.OpenWrite( pdfPath ) )
				{
					int count = doc.PageCount;

					// The underlay is added before the overlay. OverlayOptions gets true for the
					// underlay and false for the overlay.
					if( addUnderlay )
					{
						using( PdfNET.PdfDocument stationery = PdfNET.PdfDocument.Open( underlayPath, true ) )
						{
							PdfNET.OverlayOptions op = new PdfNET.OverlayOptions( true, 1.0f );
							int sc = stationery.PageCount;
							// The one-element array is shared with op.PageRange, so setting
							// range[0] moves the target page for the next AddOverlay without
							// building new options.
							int[] range = new int[ 1 ];
							op.PageRange = range;
							// first page
							if( stationeryMethod == 0 )
							{
								range[ 0 ] = 1;
								doc.AddOverlay( stationery, 1, op );
							}
							// all pages
							if( stationeryMethod == 1 )
							{
								for( int k = 1; k <= count; k++ )
								{
									range[ 0 ] = k;
									doc.AddOverlay( stationery, 1, op );
								}
							}
							// pages
							if( stationeryMethod == 2 )
							{
								for( int k = 1; k <= count; k++ )
								{
									range[ 0 ] = k;
									int ik = k;
									while( ik > sc )
										ik -= stationeryPages;
									doc.AddOverlay( stationery, ik, op );
								}
							}
						}
					}
					// Same page selection as the underlay above, but for the overlay file.
					if( addOverlay )
					{
						using( PdfNET.PdfDocument stationery = PdfNET.PdfDocument.Open( overlayPath, true ) )
						{
							PdfNET.OverlayOptions op = new PdfNET.OverlayOptions( false, 1.0f );
							int sc = stationery.PageCount;
							int[] range = new int[ 1 ];
							op.PageRange = range;
							// first page
							if( stationeryMethod == 0 )
							{
								range[ 0 ] = 1;
								doc.AddOverlay( stationery, 1, op );
							}
							// all pages
							if( stationeryMethod == 1 )
							{
								for( int k = 1; k <= count; k++ )
								{
									range[ 0 ] = k;
									doc.AddOverlay( stationery, 1, op );
								}
							}
							// pages
							if( stationeryMethod == 2 )
							{
								for( int k = 1; k <= count; k++ )
								{
									range[ 0 ] = k;
									int ik = k;
									while( ik > sc )
										ik -= stationeryPages;
									doc.AddOverlay( stationery, ik, op );
								}
							}
						}
					}
					// md must hold at least five entries, in the order Author, Creator, Keywords,
					// Subject, Title; ProcessFile builds it that way.
					PdfNET.Metadata md2 = doc.GetMetadata();
					md2.Author = md[ 0 ];
					md2.Creator = md[ 1 ];
					md2.Keywords = md[ 2 ];
					md2.Subject = md[ 3 ];
					md2.Title = md[ 4 ];
					doc.PdfExportSettings.Metadata = md2;
					doc.Save( pdfPath );
				}
			}
			catch( Exception exc )
			{
				error = PDFmdx.Resources.overlay + ": " + exc.Message;
			}
			return error;
		}

		/// <summary>
		/// Check whether the page falls into a certain range
		/// </summary>
		/// <param name="page"></param>
		/// <param name="pagesList"></param>
		/// <returns></returns>
		public static bool CheckPage(int page, string pagesList )
		{
			// split in pieces
			string[] pls = pagesList.Split(new char[]{ ',', ';' });
			// The list is split on ',' or ';'. Each piece is a single page or an inclusive "a-b"
			// range. For example, "1,3-5" is true for page 4 and false for page 2.
			foreach(string pl in pls)
			{
				if(pl.Length == 0)
					continue;
				// test single page
				string[] pl2 = pl.Split( new char[]{ '-' } );
				// Single pages are compared as text, so " 3" or "03" never match page 3.
				if( pl2.Length == 1 )
				{
					if( pl2[ 0 ] == page.ToString())
						return true;
				}
				// test interval
				if( pl2.Length == 2 )
				{
					int p = 0;
					int p2 = 0;
					if( int.TryParse( pl2[ 0 ], out p ) && int.TryParse( pl2[ 1 ], out p2 ) )
					{
						if( p <= page && page <= p2 )
							return true;
					}
				}
			}			
			return false;
		}

		/// <summary>
		/// Encode a string to HTML
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		private static string HtmlEncode( string text )
		{
			// The standard HTML encoder escapes markup characters first. Then each UTF-16 unit
			// above 127 becomes a numeric entity; for example, 'é' (233) becomes "&#233;".
			char[] chars = HttpUtility.HtmlEncode( text ).ToCharArray();
			// The capacity of the text length plus 10% is only an initial size; the builder grows
			// as entities are added.
			StringBuilder result = new StringBuilder( text.Length + (int)( text.Length * 0.1 ) );

			foreach( char c in chars )
			{
				int value = Convert.ToInt32( c );
				if( value > 127)
					result.AppendFormat( "&#{0};", value );
				else
					result.Append( c );
			}
			return result.ToString();
		}

		/// <summary>
		/// Sign a PDF document
		/// </summary>
		/// <param name="pdfPath"></param>
		/// <param name="rt"></param>
		/// <returns>error string</returns>
		private static string SignDocument( string pdfPath, RunnerTemplate rt )
		{
			// Returns "" on success, or the sign resource text plus the exception message. The
			// settings go to the signing program as KEY=value arguments.
			string error = "";

			try
			{
				List<string> values = new List<string>();

				// pdf path
				values.Add( "FILE=" + pdfPath );
				// A negative certificate page falls back to page 1; zero is passed on unchanged.
				int page = rt.CertPage;
				if( page < 0 )
					page = 1;
				values.Add( "PAGE=" + page.ToString() );
				values.Add( "CERTIFICATE=" + rt.Certificate );
				values.Add( "IMAGE=" + rt.CertImage );
				// position
				values.Add( "X=" + rt.CertPosition.X.ToString() );
				values.Add( "Y=" + rt.CertPosition.Y.ToString() );
				values.Add( "WIDTH=" + rt.CertSize.Width.ToString() );
				values.Add( "HEIGHT=" + rt.CertSize.Height.ToString() );
				// additioonal information
				values.Add( "INFO=" + Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes( rt.CertContactInfo ) ) );
				values.Add( "LOCATION=" + Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes( rt.CertLocation ) ) );
				values.Add( "REASON=" + Convert.ToBase64String( System.Text.Encoding.UTF8.GetBytes( rt.CertReason ) ) );
				// alignement
				string[] align = new string[4]{ "tl", "tr", "bl", "br"};
				// The alignment index must be 0-3 and the mode index 0-4. Any other value throws
				// IndexOutOfRangeException, which the catch below returns as a sign error.
				values.Add( "ALIGN=" + align[ rt.CertAlignement ] );
				// mode
				string[] modes = new string[5]{ "best", "width", "height", "stretch", "perc" };
				values.Add( "MODE=" + modes[ rt.CertMode ] );
				values.Add( "PERC=" + rt.CertPerc.ToString() );
				// visible
				values.Add( "VISIBLE=" + ( rt.CertVisible ? "yes" : "no") );
				// enlist
				string uid = Cs.Pack( values.ToArray() );
				values.Add( "ID="  + uid );
				Cs.Check( values.ToArray() );
				{
					// start the signing process (since embedded certificates work only as exe applications)
					string fileName = Assembly.GetExecutingAssembly().Location;
					Process asc = new Process();
					try
					{
						// Asc.exe must sit in the same folder as the running assembly. Each value
						// is quoted so paths with spaces stay one argument.
						asc.StartInfo.FileName = Path.GetDirectoryName( fileName ) + "\\Asc.exe";
						string arguments = "";
						foreach( string s in values )
						{
							arguments += "\"" + s + "\" ";
						}
						asc.StartInfo.Arguments = arguments.Trim();


						asc.Start();
						// The call blocks until the signing process exits. Its exit code is not
						// read, so only exceptions produce an error here.
						asc.WaitForExit();
					}
					finally
					{
						// The process object is disposed even when starting it throws.
						if( asc != null )
							asc.Dispose();
					}
				}
			}
			catch( Exception exc )
			{
				error = PDFmdx.Resources.sign + ": " + exc.Message;
			}
			return error;
		}

		/// <summary>
		/// Initializes the text engine
		/// </summary>
		internal static void InitEngine()
		{
			try
			{
				// get text engine
				{
					// The "engine" setting is matched case-insensitively against the registered
					// engine names, and crtEngine keeps the registered spelling.
					string te = "";
					te = Settings.GetValue( "engine", "");
					string[] ge = MDXTextEngines.GetTextEngines();
					foreach( string s in ge ) 
					{
						if( te.ToLower() == s.ToLower())
							crtEngine = s;
					}
					// The first registered engine is the fallback only while crtEngine is still
					// empty. Once set, it changes only when the setting names another registered
					// engine. Any exception leaves crtEngine as it was.
					if( crtEngine.Length == 0 )
					{
						if( ge.Length > 0 )
							crtEngine = ge[0];
					}
				}
			}
			catch {}
		}

		/// <summary>
		/// Compare function for sorting the PDF split using natural order 
		/// </summary>
		/// <param name="f1"></param>
		/// <param name="f2"></param>
		/// <param name="level"></param>
		/// <param name="tag"></param>
		/// <param name="folder"></param>
		/// <returns></returns>
		public static int FileFolderCompareFunction(string f1, string f2, int level, Object tag, bool folder)
		{
			// current settings
			MergeSettings ms = tag as MergeSettings;

			// check the level
			int type = 0;
			// The sort type comes from the merge settings field at this nesting level. Without
			// settings, or with the level out of range, it is 0 (ascending text).
			if(ms != null)
			{
				if(level >= 0 && level < ms.Fields.Length)
				{
					type = ms.Fields[level].Value;
				}
			}
			// sorted by date
			if(type == -1)
			{
				if(folder)
				{
					DirectoryInfo di1 = new DirectoryInfo(f1);
					DirectoryInfo di2 = new DirectoryInfo(f2);
					return di1.LastWriteTime.CompareTo(di2.LastWriteTime);
				}
				else
				{
					FileInfo fi1 = new FileInfo(f1);
					FileInfo fi2 = new FileInfo(f2);
					return fi1.LastWriteTime.CompareTo(fi2.LastWriteTime);
				}
			}
			// sorted by number
			else
			{
				// Type 2 sorts numerically ascending and higher types descending, but only when
				// both names parse as decimals. For example, with type 2, "9" comes before "10",
				// whereas text order would put "10" first.
				if(type > 1)
				{
					decimal d1 = 0;
					decimal d2 = 0;
					if(decimal.TryParse(f1, out d1) && decimal.TryParse(f2, out d2))
					{
						// ascent or descent
						if(type == 2)
						{
							if(d1 < d2)
								return -1;
							if(d1 > d2)
								return 1;
							return 0;
						}
						else
						{
							if(d1 < d2)
								return 1;
							if(d1 > d2)
								return -1;
							return 0;
						}
					}
				}
				// string order
				if(type == 0)
				{
					return f1.CompareTo(f2);
				}
				// desc order for strings
				else
				{
					return f2.CompareTo(f1);
				}
			}
		}

		/// <summary>
		/// Determines whether the condition matches
		/// </summary>
		/// <param name="cond"></param>
		/// <returns></returns>
		public static bool TestDelete( MdxCondition cond )
		{
			// Searches the condition tree depth-first and returns true at the first node whose
			// type text contains "R". An "R" anywhere below the root therefore enables page
			// deletion.
			if( cond.Type.Contains( "R" ) )
				return true;
			else
			{
				foreach( MdxCondition mc in cond.Conditions )
				{
					if( TestDelete( mc ) )
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Returns the fields if a template vatches the current PDF file
		/// </summary>
		/// <param name="templatesFolder"></param>
		/// <param name="pdfPath"></param>
		/// <param name="stationeries"></param>
		/// <returns></returns>
		public static MatchingResult GetMatchingTemplate( string templatesFolder, string pdfPath, string[] stationeries )
		{
			// get text engine
			InitEngine();

			// Throws when no engine can be created. When the PDF cannot be opened, the empty
			// result at the end is returned instead.
			MDXTextInterface mx = MDXTextEngines.GetEngine( crtEngine );
			if( mx == null )
				throw new Exception( "Cannot create the text engine" );
			// open source PDF file
			if( mx.Open( pdfPath ) )
			{
				// initialize extraction parameters
				PDFmdxRunner runner = new PDFmdxRunner();
				// Page sizes are read once and reused for every template tried.
				PageSize[] pgs = runner.GetPageSizes( pdfPath );
				// for each mdx file
				foreach( string file in Directory.GetFiles( templatesFolder, "*.pmdx" ) )
				{
					MdxTemplate mdxTemplate = new MdxTemplate();
					// load mdx file
					mdxTemplate.Load( Path.GetFileNameWithoutExtension( file ), file );
					foreach( MdxLayout ml in mdxTemplate.Layouts )
					{
						// is the layout selected?
						foreach( string l in stationeries )
						{
							// Only layouts named in stationeries, compared case-insensitively, are
							// tried.
							if( l.ToLower() == ml.Name.ToLower() )
							{
								// load the template
								RunnerTemplate rt = runner.LoadRunnerTemplate( Path.GetFileNameWithoutExtension( file ),
									ml.Name, templatesFolder );

								// adjust parameters
								runner.ApplyOffsets( mx, rt, pgs );

								// test template match
								string err = "";
								// A non-empty return value means the template matched; the value
								// is the output folder that GetResult then receives.
								string matching = runner.MatchTemplate( mx, pgs, rt, false, true, rt.MinHeight, ref err, "", 0, ml.Name );
								if( matching.Length > 0 )
								{
									// return result
									Dictionary<string, KeyValuePair<string, string>> values = runner.GetResult( mx, pgs, Path.GetFileName(pdfPath), 
										Path.GetDirectoryName(pdfPath), matching, pdfPath, matching + "\\" + Path.GetFileName(pdfPath), 
										rt, true, rt.MinHeight, false, rt.GetLangId(), rt.OcrResolution, -1, null );
									// When the anchors cannot be placed, the loop over
									// stationeries is left and the next layout is tried. The
									// message in err is not returned.
									if( values == null )
									{
										err = PDFmdx.Resources.anchorage;
										break;
									}
									List<MatchingValue> mvs = new List<MatchingValue>();
									foreach( string k in values.Keys )
									{
										// Each MatchingValue gets the area name, then the pair's
										// Value, then its Key, in that order.
										mvs.Add( new MatchingValue( k, values[ k ].Value, values[ k ].Key ) );
									}
									return new MatchingResult( Path.GetFileNameWithoutExtension( file ), ml.Name, mvs.ToArray() );
								}

								// After the first stationery name equal to the layout, the loop
								// ends whether or not it matched, so a name listed twice is tried
								// once.
								break;
							}
						}
					}
				}
			}
			
			// An empty result means no layout matched or the file could not be opened.
			return new MatchingResult( "", "", new MatchingValue[ 0 ] );
		}

		/// <summary>
		/// Main method which process a pdfmdx file.
		/// </summary>
		/// <param name="mdxRunner"></param>
		/// <param name="templates"></param>
		/// <param name="file"></param>
		/// <param name="errFolder"></param>
		/// <param name="errLog"></param>
		/// <param name="allowSplit"></param>
		/// <param name="inFolder"></param>
		/// <param name="skipConditions"></param>
		/// <param name="active"></param>
		/// <param name="allowEmail"></param>
		/// <param name="origFile"></param>
		/// <param name="omd"></param>
		/// <param name="files"></param>
		/// <param name="redirectFolder"></param>
		/// <param name="splitTemplate"></param>
		/// <param name="splitLayout"></param>
		/// <param name="opt"></param>
		/// <param name="pages"></param>
		/// <param name="useArea"></param>
		/// <param name="area"></param>
		/// <param name="xmlDoc"></param>
		/// <param name="dataOnly"></param>
		/// <param name="saveXml"></param>
		/// <param name="replacePath"></param>
		/// <param name="utf16"></param>
		/// <param name="tested"></param>
		/// <param name="print"></param>
		/// <param name="primary"></param>
		/// <param name="stopOnError"></param>
		/// <param name="ui"></param>
		/// <param name="testResult"></param>
		/// <param name="copyTo"></param>
		/// <param name="layoutChanged"></param>
		/// <param name="templateFolder"></param>
		/// <returns></returns>
		public static string ProcessFile( PDFmdxRunner mdxRunner, KeyValuePair<string, string>[] templates, string file, 
			string errFolder, string errLog, bool allowSplit, string inFolder, bool skipConditions, 
			bool active, bool allowEmail, string origFile, string[] omd, List<string> files, 
			string redirectFolder, string splitTemplate, string splitLayout, SplitOption opt, int pages, bool useArea, 
			string area, XmlDocument xmlDoc, bool dataOnly, bool saveXml, string replacePath, bool utf16, bool tested, 
			bool print, bool primary, ref bool stopOnError, bool ui, TestResult testResult, string[] copyTo, 
			bool layoutChanged, string templateFolder )
		{
			// we must always have a valid license
			if( !tested )
			{
				// When the licence flag is false, the licence error is reported through
				// HandleError and returned before any engine or file work.
				string error = PDFmdx.Resources.lic;
				HandleError( file, errFolder, errLog, error, dataOnly, replacePath, primary, false );
				return error;
			}

			// error3 carries the latest match or processing error, and ends up in the final "no
			// template" message.
			string error3 = "";

			// copy the file for localized testing purposes
			if( testResult != null )
			{
				try
				{
					// In test mode the method works on a copy in %TEMP%\PDFmdx\Test, because the
					// working file is deleted at the end of a test run and the user's file must
					// survive.
					string tf = Path.GetTempPath() + "\\PDFmdx\\Test";
					if( !Directory.Exists( tf ) )
						Directory.CreateDirectory( tf );
					tf = tf + "\\" + Path.GetFileName( file );
					if( File.Exists( tf ) )
						File.Delete( tf );
					File.Copy( file, tf );
					file = tf;
				}
				catch( Exception exc )
				{
					return exc.Message;
				}
			}

			// create a copy of the source file if we have to copy it to other input folders
			if( copyTo != null && copyTo.Length > 0 && File.Exists( file ) )
			{
				// For each name, ProgramData\PDFmdx\<name>.pmf is read. If its root is
				// folder-properties, the file is copied into that folder's input-folder, unless a
				// file of that name is already there. Failures for one name are ignored and the
				// loop continues.
				foreach( string copy in copyTo )
				{
					try
					{
						// we always allow input if we have a proc file
						string proc = Environment.GetFolderPath( 
							Environment.SpecialFolder.CommonApplicationData ) + "\\PDFmdx\\" + copy + ".pmf";
						XmlDocument doc = new XmlDocument();
						doc.Load( proc );
						if( doc.DocumentElement.Name == "folder-properties" )
						{
							// Any such properties file that loads also turns on skipConditions for
							// the rest of this call.
							skipConditions = true;

							XmlElement xDirs = doc.DocumentElement;

							// the input folder
							XmlAttribute xInput = xDirs.Attributes[ "input-folder" ];
							if( xInput != null )
							{
								// copy the file
								string target = xInput.Value + "\\" + Path.GetFileName( file );
								if( !File.Exists( target ) )
								{
									File.Copy( file, target );
								}
							}
						}
					}
					catch
					{
					}
				}
			}
			InitEngine();

			MDXTextInterface mx = MDXTextEngines.GetEngine( crtEngine );
			if( mx == null )
			{
				// With no engine, the error is reported, but the method then falls through to the
				// final return of an empty string.
				HandleError( file, errFolder, errLog, PDFmdx.Resources.extraction, dataOnly, replacePath, primary, false );
			}
			else
			{
				// create the XML document
				XmlDocument xml = null;
				XmlElement xParent = null;
				TestMerge merge = null;
				// Outside test mode, XML goes into the caller's document when one is passed, so
				// split parts add to a single tree; otherwise a new tree with root "PDFmdx" is
				// made.
				if( testResult == null )
				{
					if( xmlDoc != null )
					{
						xml = xmlDoc;
						xParent = xml.DocumentElement;
					}
					else
					{
						xml = new XmlDocument();
						xParent = xml.CreateElement( "PDFmdx" );
						xml.AppendChild( xParent );
					}

					// get metadata
					if( omd == null )
					{
						// Source metadata is read once, here, in the order Author, Creator,
						// Keywords, Subject, Title. Recursive calls pass omd on, so parts use the
						// first input's metadata. A read failure leaves five empty strings.
						omd = new string[ 5 ];
						for( int i = 0; i < 5; i++ )
							omd[ i ] = "";
						try
						{
							using( PdfNET.PdfDocument doc = PdfNET.PdfDocument.Open( file, true ) )
							{
								PdfNET.Metadata md = doc.GetMetadata();
								omd[ 0 ] = md.Author;
								omd[ 1 ] = md.Creator;
								omd[ 2 ] = md.Keywords;
								omd[ 3 ] = md.Subject;
								omd[ 4 ] = md.Title;
							}
						}
						catch
						{
						}
					}
				}
				else if( primary  )
				{
					// Only the primary call in test mode registers a TestMerge. Template-level
					// split code later adds its test splits to this object.
					merge = new TestMerge( primary );
					testResult.AddMerge( merge );
				}
				// open source PDF file
				if( mx.Open( file ) )
				{
					// initialize extraction parameters
					RunnerTemplate srt = null;
					PageSize[] pgs = mdxRunner.GetPageSizes( file );

					// load the templates
					Dictionary<KeyValuePair<string, string>, RunnerTemplate> rts = new Dictionary<KeyValuePair<string, string>, RunnerTemplate>();
					// Template/layout pairs that fail to load are skipped. A pair listed twice in
					// templates makes Dictionary.Add throw.
					foreach( KeyValuePair<string, string> kv in templates )
					{
						RunnerTemplate rt = mdxRunner.LoadRunnerTemplate( kv.Key,
							kv.Value, templateFolder );
						if( rt != null )
							rts.Add( kv, rt );
					}

					// the layout changes inside the document, so split it by the matching layouts
					if( layoutChanged )
					{
						// split the document into splits of same area
						Dictionary<ActiveSplit, KeyValuePair<string, string>> ass = new Dictionary<ActiveSplit, KeyValuePair<string, string> >();
						// Each page takes the first template that matches it, and a new run starts
						// whenever that template/layout changes. Pages that match nothing stay in
						// the current run.
						string currentTemplateName = "";
						string currentLayoutName = "";
						int lastSplit = 1;
						for( int i = 0; i < pgs.Length; i++ )
						{
							foreach( KeyValuePair<string, string> kv in rts.Keys )
							{
								RunnerTemplate rt = rts[ kv ];
								mdxRunner.ApplyOffsets( mx, rt, pgs );

								string matchFolder = mdxRunner.MatchTemplate( mx, pgs, rt, false, true, rt.MinHeight, ref error3, redirectFolder, i, kv.Value );
								if( matchFolder.Length > 0 )
								{
									// we have a matching, compare with the previous one
									if( currentTemplateName.Length == 0 )
									{
										currentTemplateName = kv.Key;
										currentLayoutName = kv.Value;
									}
									else
									{
										if( currentTemplateName != kv.Key || currentLayoutName != kv.Value )
										{
											// i is a 0-based page index while lastSplit is a
											// 1-based page number. For example, pages 1-2 matching
											// A and page 3 matching B: at i = 2, the run (1, 2)
											// closes and lastSplit becomes 3.
											ass.Add( new ActiveSplit( lastSplit, i - lastSplit + 1 ), new KeyValuePair<string, string>( currentTemplateName, currentLayoutName ) );
											lastSplit = i + 1;
											currentTemplateName = kv.Key;
											currentLayoutName = kv.Value;
										}
									}
									break;
								}
							}
						}
						// If no page matched any template, the document fails with the template
						// error before anything is split.
						if( currentTemplateName.Length == 0 || currentLayoutName.Length == 0 )
						{
							error3 = PDFmdx.Resources.temp;
							mx.Close();
							HandleError( file, errFolder, errLog, error3, dataOnly, replacePath, primary, false );
							return error3;
						}
						// The last run always ends at the last page. In the example above, with 3
						// pages it is (3, 3 + 1 - 3 = 1).
						ass.Add( new ActiveSplit( lastSplit, pgs.Length + 1 - lastSplit ), new KeyValuePair<string, string>( currentTemplateName, currentLayoutName ) );

						// calculate active splits
						string[] atts = new string[pgs.Length];
						// Text from the "printer-area" setting is read for each page, using that
						// page's run template. This must happen before the engine closes, and
						// later only the first page of each part is used for printer routing.
						for( int i = 0; i < pgs.Length; i++ )
						{
							atts[ i ] = "";
							foreach( ActiveSplit aas in ass.Keys )
							{
								if( i >= aas.Page - 1 && i < aas.Page - 1 + aas.Count )
								{
									atts[ i ] = mdxRunner.GetText( mx, Settings.GetValue( "printer-area", "" ), pgs[ i ], 
										i, rts[ ass[ aas ] ] );
									break;
								}
							}
						}

						// close the file
						mx.Close();

						// split the file and redo thwe process
						using( PdfNET.PdfDocument doc = PdfNET.PdfDocument.Open( file, false ) )
						{
							int pgcnt = 1;
							List<string> files2 = new List<string>();
							List<string> prints = new List<string>();
							bool stopNow = true;
							foreach( ActiveSplit aas in ass.Keys )
							{
								// create a clean folder
								string destFolder = Path.GetTempPath() + "\\PDFmdx\\" + splitTemplate;
								CreateFolder( destFolder );
								// Parts are written as <name>_<n>.pdf under
								// %TEMP%\PDFmdx\<splitTemplate>, numbered from 1.
								string dest = destFolder + "\\" + Path.GetFileNameWithoutExtension( file ) + "_" + (pgcnt++).ToString() + ".pdf";
								// Doubled separators are collapsed. For example, an empty
								// splitTemplate gives "...\PDFmdx\\a_1.pdf", which becomes
								// "...\PDFmdx\a_1.pdf".
								dest = dest.Replace( "\\\\", "\\" );
								doc.ExtractPages( aas.Page, aas.Page + aas.Count - 1, dest );
								prints.Add( atts[ aas.Page - 1 ] );

								// process the split
								bool res = false;

								// create a single element array for proccess file
								KeyValuePair<string, string>[] kvsingle = new KeyValuePair<string,string>[ 1 ];
								kvsingle[ 0 ] = new KeyValuePair<string,string>( ass[ aas ].Key, ass[ aas ].Value );

								// The part is processed with only its own template/layout and with
								// further active splitting, layout splitting, printing and XML
								// saving switched off. It shares the XML tree and collects outputs
								// into files2.
								string error4 = ProcessFile( mdxRunner, kvsingle, dest,
									errFolder, errLog, allowSplit, inFolder, skipConditions, false, 
									allowEmail, file, omd, files2, redirectFolder, "", "", SplitOption.condition, 0, false, "",
									xml, dataOnly, false, replacePath, utf16, tested, false, false, ref res, ui, 
									testResult, null, false, templateFolder  );

								// The temporary part is deleted once processed; the recursive call
								// has already copied any output it produced.
								File.Delete( dest );

								// "-" is returned when stationery selection failed and the part
								// was already moved to its error folder. Processing continues, but
								// stopNow turns false, so printing, output collection and deletion
								// of the source are then skipped. Any other error ends the method
								// at once.
								if( error4 == "-" )
									stopNow = false;
								else if( error4.Length > 0 )
									return error4;
							}
							if( !stopNow )
								return "";

							// check print
							if( files2.Count > 0 )
							{
								// Printing needs both the "print" setting equal to "yes" and the
								// print argument.
								if( Settings.GetValue( "print", "no") == "yes" )
								{
									if( print )
									{
										Dictionary<string, string> aliases = new Dictionary<string,string>();
										// Aliases alternate key;printer. For example, "A;P1;B;P2"
										// maps A to P1 and B to P2, and an odd last item is
										// ignored.
										string[] aa = Settings.GetValue( "printer-aliases", "").Split( new char[]{ ';' }, StringSplitOptions.RemoveEmptyEntries );
										for( int k = 0; k < aa.Length - 1; k += 2 )
											aliases[ aa[ k ] ] = aa[ k + 1 ];
										List<string> pcfLines = new List<string>();
										string pf = Settings.GetValue( "print-folder", "" );
										try
										{
											// Each batch goes into a new GUID-named folder under
											// print-folder, with a PDFmdx.pcf listing
											// "file<TAB>printer" lines.
											string df = pf + "\\" + Guid.NewGuid().ToString();
											Directory.CreateDirectory( df );
											for( int k = 0; k < files2.Count; k++ )
											{
												string s1 = files2[k];
												File.Copy( s1, df + "\\" + Path.GetFileName(s1), true );
												string prn = Settings.GetValue( "default-printer", "" );
												// prints[k] lines up with files2[k] only while each
												// part adds exactly one output file. Routing text
												// without an alias uses "default-printer".
												if( aliases.ContainsKey( prints[ k ] ) )
												{
													prn = aliases[ prints[ k ] ];
												}
												pcfLines.Add( Path.GetFileName(s1) + "\t" + prn );
											}
											File.WriteAllLines( df + "\\PDFmdx.pcf", pcfLines.ToArray() );
										}
										catch( Exception exc )
										{
											// Print failures are shown in a message box in
											// interactive mode; otherwise they are reported
											// through HandleError. Processing goes on either way.
											if( ui )
												MessageBox.Show( exc.Message );
											else
												HandleError( file, errFolder, errLog, exc.Message, dataOnly, replacePath, primary, false );
										}
									}
								}
							}

							// save back the splitted file in the files list
							if( files != null )
								files.AddRange( files2 );
						}

						try
						{
							// The source is deleted once all parts are done. Failing to delete it
							// is reported as the input error.
							File.Delete( file );
						}
						catch
						{
							return PDFmdx.Resources.input;
						}

						return "";
					}

					// we should split the original PDF file in several outputs
					if( active )
					{
						// Active splitting needs both a split template and a layout that load.
						// Otherwise active is switched off and the file is processed whole.
						if( splitTemplate.Length > 0 && splitLayout.Length > 0 )
						{
							srt = mdxRunner.LoadRunnerTemplate( splitTemplate, splitLayout, templateFolder);
							if( srt != null )
							{
								// we must have an area to split on
								if( !useArea )
									area = srt.SplitArea;

								// some tests in order to reduce CPU usage (as needed)
								if( opt == SplitOption.condition )
								{
									// Each mode has a cheap precondition: conditions must exist,
									// the page count must be at least 1, or the area must be set.
									if( srt.SplitConditions.Conditions.Length == 0 )
										active = false;
								}
								if( opt == SplitOption.pages )
								{
									if( pages < 1 )
										active = false;
								}
								if( opt == SplitOption.text )
								{
									if( area.Length == 0 )
										active = false;
								}
								if( active )
								{
									// In every mode, including page-count mode, the area must name
									// one of the split template's areas (case-insensitive), or
									// splitting is off.
									active = false;
									foreach( RunnerArea ra in srt.AreaList )
									{
										if( ra.Name.ToLower() == area.ToLower() )
										{
											active = true;
											break;
										}
									}
								}
							}
							else
								active = false;
						}
						else
							active = false;



					}

					if( active && srt != null )
					{
						// determine the splits
						List<ActiveSplit> splits = new List<ActiveSplit>();
						int fp = 1;
						// use areas list
						List<RunnerArea> lra = new List<RunnerArea>( srt.AreaList );
						mdxRunner.ApplyOffsets( mx, srt, pgs );

						// split by condition
						if( opt == SplitOption.condition )
						{
							// An empty string from MatchCondition means the condition held on
							// 0-based page i - 1, which then starts a new part. For example, with
							// 4 pages and a match only at i = 3, the parts are (1, 2) and (3, 2).
							for( int i = 1; i < pgs.Length; i++ )
							{
								if( mdxRunner.MatchCondition( lra, mx, 
									srt.SplitConditions.Conditions.Length == 0 ? null :
									srt.SplitConditions, pgs, srt, 
									true, srt.MinHeight, 0, -1, i - 1, "S", "" ) == "" )
								{
									splits.Add( new ActiveSplit( fp, i - fp ) );
									fp = i;
								}
							}
							splits.Add( new ActiveSplit( fp, pgs.Length - fp + 1 ) );
						}

						// split by number of pages
						if( opt == SplitOption.pages )
						{
							// Fixed-size parts. For example, pages = 3 on 7 pages gives (1, 3),
							// (4, 3) and (7, 1); the last part is cut at the page count.
							for( int i = 1; i <= pgs.Length; i += pages )
							{
								int ii = i + pages;
								if( ii > pgs.Length )
									ii = pgs.Length + 1;
								splits.Add( new ActiveSplit( i, ii - i ) );
							}
						}

						// split by area 
						if( opt == SplitOption.text )
						{
							string crt = "";
							// Blank pages are skipped and stay in the current part. A part ends
							// only when non-blank text differs from the previous non-blank text.
							// For example, texts "A", "", "A", "B" give (1, 3) and (4, 1).
							for( int i = 1; i <= pgs.Length; i++ )
							{
								string s = mdxRunner.GetText( mx, area, pgs[ i - 1 ], i - 1, srt );
								s = s.Trim();
								if( s.Length == 0 )
									continue;
								if( crt.Length == 0 )
								{
									crt = s;
									continue;
								}
								// test match
								if( crt != s )
								{
									splits.Add( new ActiveSplit( fp, i - fp ) );
									fp = i;
									crt = s;
								}
							}
							splits.Add( new ActiveSplit( fp, pgs.Length - fp + 1 ) );
						}

						// calculate matching printed strings
						string[] atts = new string[pgs.Length];
						// Printer routing text is read for every page with the split template,
						// before the engine closes.
						for( int i = 0; i < pgs.Length; i++ )
						{
							atts[ i ] = mdxRunner.GetText( mx, Settings.GetValue( "printer-area", "" ), pgs[ i ], 
								i, srt );
						}

						// close the source file
						mx.Close();

						using( PdfNET.PdfDocument doc = PdfNET.PdfDocument.Open( file, false ) )
						{
							int pgcnt = 1;
							List<string> files2 = new List<string>();
							List<string> prints = new List<string>();
							foreach( ActiveSplit aas in splits )
							{
								// create a clean folder
								string destFolder = Path.GetTempPath() + "\\PDFmdx\\" + splitTemplate;
								CreateFolder( destFolder );
								string dest = destFolder + "\\" + Path.GetFileNameWithoutExtension( file ) + "_" + (pgcnt++).ToString() + ".pdf";
								doc.ExtractPages( aas.Page, aas.Page + aas.Count - 1, dest );
								prints.Add( atts[ aas.Page - 1 ] );

								bool res = false;
								// Each part is matched again against the full template list. The
								// first non-empty result, including "-", is returned right away.
								string r = ProcessFile( mdxRunner, templates, dest,
									errFolder, errLog, allowSplit, inFolder, skipConditions, false, 
									allowEmail, file, omd, files2, redirectFolder, "", "", SplitOption.condition, 0, false, "",
									xml, dataOnly, false, replacePath, utf16, tested, false, false, ref res, ui, 
									testResult, null, false, templateFolder );

								File.Delete( dest );

								if( r.Length > 0 )
									return r;
							}

							// check print
							if( files2.Count > 0 )
							{
								if( Settings.GetValue( "print", "no") == "yes" )
								{
									if( print )
									{
										Dictionary<string, string> aliases = new Dictionary<string,string>();
										string[] aa = Settings.GetValue( "printer-aliases", "").Split( new char[]{ ';' }, StringSplitOptions.RemoveEmptyEntries );
										for( int k = 0; k < aa.Length - 1; k += 2 )
											aliases[ aa[ k ] ] = aa[ k + 1 ];
										List<string> pcfLines = new List<string>();
										string pf = Settings.GetValue( "print-folder", "" );
										try
										{
											string df = pf + "\\" + Guid.NewGuid().ToString();
											Directory.CreateDirectory( df );
											for( int k = 0; k < files2.Count; k++ )
											{
												string s1 = files2[k];
												File.Copy( s1, df + "\\" + Path.GetFileName(s1), true );
												string prn = Settings.GetValue( "default-printer", "" );
												if( aliases.ContainsKey( prints[ k ] ) )
												{
													prn = aliases[ prints[ k ] ];
												}
												pcfLines.Add( Path.GetFileName(s1) + "\t" + prn );
											}
											File.WriteAllLines( df + "\\PDFmdx.pcf", pcfLines.ToArray() );
										}
										catch( Exception exc )
										{
											if( ui )
												MessageBox.Show( exc.Message );
											else
												HandleError( file, errFolder, errLog, exc.Message, dataOnly, replacePath, primary, false );
										}
									}
								}
							}

							// save back the splitted file in the files list
							if( files != null )
								files.AddRange( files2 );
						}

						try
						{
							File.Delete( file );
						}
						catch
						{
							return PDFmdx.Resources.input;
						}

						return "";
					}

					// found tells whether any template completed; if none did, the template error
					// is raised after the loop.
					bool found = false;

					// for each pdfmdx template
					foreach( KeyValuePair<string, string> kv in rts.Keys )
					{
						// get the template-layout
						RunnerTemplate rt = rts[ kv ];
						// apply corrections
						mdxRunner.ApplyOffsets( mx, rt, pgs );

						// determine whether the template matches
						string error = mdxRunner.MatchTemplate( mx, pgs, rt, skipConditions, true, rt.MinHeight, ref error3, redirectFolder, -1, kv.Value );
						// A non-empty result means a match, and the variable named error then
						// holds the output folder used for all outputs below. In data-only mode, a
						// template with a data folder is processed even when it did not match.
						// This is the first pair in dictionary order to get here; the break below
						// stops the loop after it.
						if( error.Length > 0 || (dataOnly && rt.DataFolder.Length > 0) )
						{
							// maybe we should delete some pages
							if( TestDelete( rt.Conditions ) )
							{
								// The pages to delete come back as 0-based indices. In test mode
								// they are only recorded, and a delete-only test stops here.
								int[] dels = mdxRunner.DeletePages( rt.AreaList, mx, pgs, rt );
								// handle delete page
								if( testResult != null )
								{
									foreach( int del in dels )
									{
										testResult.DeletePage( del );
									}
									if( testResult.DeleteOnly )
										return "";
								}
								// delete pages
								if( dels.Length > 0 && dels.Length < pgs.Length )
								{
									using( GdPicture10.GdPicturePDF doc = new GdPicture10.GdPicturePDF() )
									{
										doc.LoadFromFile( file, true );
										for( int i = dels.Length - 1; i >= 0; i-- )
											doc.DeletePage( dels[ i ] + 1 );
										doc.SaveToFile( file );
									}
									// The engine reopens the trimmed file and page sizes are read
									// again, so all later extraction sees the reduced document.
									mx.Close();
									mx.Open( file );
									pgs = mdxRunner.GetPageSizes( file );
								}

							}

							// The template's stop-on-error flag goes back to the caller through
							// the ref argument.
							stopOnError = rt.StopOnError;

							// test whether we should split the current file
							bool done = false;
							List<Split> splits = new List<Split>();
							// Entry 0 holds the merge split area text, followed by one entry per
							// merge field. A %PAGENUMBER% field stores the 1-based page number as
							// text instead of extracted text.
							string[] vals = new string[ rt.MergeResult.Fields.Length + 1 ];
							vals[ 0 ] = mdxRunner.GetText( mx, rt.MergeResult.Split, pgs[ 0 ], 
								0, rt );
							for( int i = 0; i < rt.MergeResult.Fields.Length; i ++ )
							{
								if( rt.MergeResult.Fields[ i ].Key == "%PAGENUMBER%" )
								{
									vals[ i + 1 ] = "1";
								}
								else
								{
									vals[ i + 1 ] = mdxRunner.GetText( mx, rt.MergeResult.Fields[ i ].Key, pgs[ 0 ], 
										0, rt );
								}
							}
							Split firstS = new Split( 0, vals );

							// Recursive calls pass false for allowSplit, so parts made here are
							// never split again.
							if( rt.SplitDocument && allowSplit )
							{
								// some automatic splits must be done
								if( rt.SplitPages )
								{
									int splitCount = rt.SplitCount;
									if( splitCount < 1 )
										splitCount = 1;
									// Boundaries fall on 0-based indices splitCount, 2*splitCount
									// and so on. For example, 2 on 5 pages puts boundaries at 2
									// and 4, so parts start at pages 3 and 5.
									for( int i = splitCount; i < pgs.Length; i += splitCount )
									{
										vals = new string[ rt.MergeResult.Fields.Length + 1 ];
										vals[ 0 ] = mdxRunner.GetText( mx, rt.MergeResult.Split, pgs[ i ], 
											i, rt );
										for( int k = 0; k < rt.MergeResult.Fields.Length; k ++ )
										{
											if( rt.MergeResult.Fields[ k ].Key == "%PAGENUMBER%" )
											{
												vals[ k + 1 ] = ( i + 1).ToString();
											}
											else
											{
												vals[ k + 1 ] = mdxRunner.GetText( mx, rt.MergeResult.Fields[ k ].Key, pgs[ i ], 
													i, rt );
											}
										}
										splits.Add( new Split( i, vals ) );
									}
								}

								// the document should be split based on changes in an area
								if( rt.SplitOnChange && rt.SplitArea.Length > 0 )
								{
									// A boundary is added where non-blank split-area text differs
									// from the last non-blank text. Blank pages never start or
									// reset a part.
									string ccc = "";
									mdxRunner.ApplyOffsets( mx, rt, pgs );
									for( int i = 0; i < pgs.Length; i ++ )
									{
										string ccc2 = mdxRunner.GetText( mx, rt.SplitArea, pgs[ i ], i, rt );
										if( ccc == "" )
											ccc = ccc2;
										else
										{
											if( ccc2.Length > 0 )
											{
												if( ccc != ccc2 )
												{
													ccc = ccc2;
													bool hasp = false;
													// A page that already has a boundary from an earlier
													// rule is not added twice.
													foreach( Split s in splits )
													{
														if( s.Page == i )
														{
															hasp = true;
															break;
														}
													}
													if( !hasp )
													{
														vals = new string[ rt.MergeResult.Fields.Length + 1 ];
														vals[ 0 ] = mdxRunner.GetText( mx, rt.MergeResult.Split, pgs[ i ], 
															i, rt );
														for( int k = 0; k < rt.MergeResult.Fields.Length; k ++ )
														{
															if( rt.MergeResult.Fields[ k ].Key == "%PAGENUMBER%" )
															{
																vals[ k + 1 ] = ( i + 1).ToString();
															}
															else
															{
																vals[ k + 1 ] = mdxRunner.GetText( mx, rt.MergeResult.Fields[ k ].Key, pgs[ i ], 
																	i, rt );
															}
														}
														splits.Add( new Split( i, vals ) );
													}
												}
											}
										}
									}
								}

								// the document should be split when a condition match
								if( rt.SplitOnCondition )
								{
									for( int i = 0; i < pgs.Length; i ++ )
									{
										// Only the first split condition is passed here, while
										// active splitting above passes the whole condition set.
										if( mdxRunner.MatchCondition( rt.AreaList, mx, 
											rt.SplitConditions.Conditions.Length == 0 ? null :
											rt.SplitConditions.Conditions[ 0 ], pgs, rt, true, rt.MinHeight, 0, -1, 
											i, "S", kv.Value ) == "" )
										{
											bool hasp = false;
											foreach( Split s in splits )
											{
												if( s.Page == i )
												{
													hasp = true;
													break;
												}
											}
											if( !hasp )
											{
												vals = new string[ rt.MergeResult.Fields.Length + 1 ];
												vals[ 0 ] = mdxRunner.GetText( mx, rt.MergeResult.Split, pgs[ i ], 
													i, rt );
												for( int k = 0; k < rt.MergeResult.Fields.Length; k ++ )
												{
													if( rt.MergeResult.Fields[ k ].Key == "%PAGENUMBER%" )
													{
														vals[ k + 1 ] = ( i + 1).ToString();
													}
													else
													{
														vals[ k + 1 ] = mdxRunner.GetText( mx, rt.MergeResult.Fields[ k ].Key, pgs[ i ], 
															i, rt );
													}
												}
												splits.Add( new Split( i, vals ) );
											}
										}
									}

								}
							}
							if( splits.Count > 0 )
							{

								// sort the split by page number
								splits.Sort();
								// A boundary at page 0 is dropped because firstS already covers
								// the start of the document.
								if( splits[ 0 ].Page == 0 )
									splits.RemoveAt( 0 );

								done = true;
								error3 = "";
								using( PdfNET.PdfDocument doc = PdfNET.PdfDocument.Open( file, false ) )
								{
									// loop through all splits
									int lastPage = 0;
									// The loop runs splits.Count + 1 times. Part i covers 1-based
									// pages lastPage + 1 to cp + 1. For example, on 5 pages with
									// boundaries 2 and 4, the parts are pages 1-2, 3-4 and 5.
									for( int i = 0; i <= splits.Count; i ++ )
									{
										int cp = 0;
										if( i < splits.Count )
										{
											cp = splits[ i ].Page - 1;
										}
										else
											cp = pgs.Length - 1;

										// create a clean folder
										string destFolder = Path.GetTempPath() + "\\PDFmdx\\" + kv.Key + "\\" + kv.Value;
										CreateFolder( destFolder );
										string dest = destFolder + "\\" + Path.GetFileNameWithoutExtension( file ) 
											+ "_" + (i + 1).ToString() + ".pdf";

										doc.ExtractPages( lastPage + 1, cp + 1, dest );

										if( testResult != null && merge != null )
										{
											TestSplit testSplit = new TestSplit();
											for( int kk = lastPage + 1; kk <= cp + 1; kk ++ )
												testSplit.AddPage( kk );
											merge.AddSplit( testSplit );
										}


										// process the split
										// first element must complete the current task list
										if( i == 0 )
										{
											// Part 0 belongs to firstS. Each later part i belongs
											// to boundary i - 1, which gets its path and pages.
											firstS.Path = dest;
											for( int kk = lastPage + 1; kk <= cp + 1; kk ++ )
												firstS.Pages.Add( kk );
										}
										else
										{
											splits[ i - 1 ].Path = dest;
											for( int kk = lastPage + 1; kk <= cp + 1; kk ++ )
												splits[ i - 1 ].Pages.Add( kk );
										}

										lastPage = cp + 1;
									}
								}

								// merge the files
								if( rt.MergeResult.Split.Length > 0 && splits.Count > 1 )
								{
									Dictionary<string, List<Split>> merges = new Dictionary<string,List<Split>>();
									// Parts are grouped by their merge split text (Values[0]);
									// parts with the same text end up in one merged file.
									merges.Add( firstS.Values[ 0 ], new List<Split>() );
									merges[ firstS.Values[ 0 ] ].Add( firstS );
									foreach( Split s in splits )
									{
										if( !merges.ContainsKey( s.Values[ 0 ] ) )
										{
											merges.Add( s.Values[ 0 ], new List<Split>() );
										}
										merges[ s.Values[ 0 ] ].Add( s );
									}

									// create clean folder to do the merge
									string mf = Path.GetDirectoryName( firstS.Path ) + "\\$$Split";
									// The $$Split folder beside the parts is deleted and rebuilt
									// so earlier leftovers cannot enter a merge.
									if( Directory.Exists( mf ) )
										Directory.Delete( mf, true );
									Directory.CreateDirectory( mf );
									int c = 1;
									PdfMergeFolder mr = new PdfMergeFolder();
									mr.Tag = rt.MergeResult;
									if( testResult == null )
										mr.Compare = FileFolderCompareFunction;
									List<Split> news = new List<Split>();
									if( testResult != null )
										testResult.ClearMerges();
									foreach( string key in merges.Keys )
									{
										TestMerge tm = null;
										if( testResult != null )
										{
											tm = new TestMerge( false );
											testResult.AddMerge( tm );
										}
										Dictionary<string, string> toks = new Dictionary<string,string>();
										string full = mf + "\\" + ReplaceNotAllowed( key );
										toks.Add( full, key );
										Directory.CreateDirectory( full );
										Split news2 = new Split( 0, null );
										foreach( Split s in merges[ key ] )
										{
											if( testResult != null )
											{
												TestSplit ts = new TestSplit();
												foreach( int kk in s.Pages )
													ts.AddPage( kk );
												tm.AddSplit( ts );
											}

											string pp = full;
											// Middle values become nested subfolders, and the last
											// value becomes the token of the file. For example,
											// values {"K", "N", "7"} give $$Split\K\N\001.pdf with
											// token "7".
											for( int i = 1; i < s.Values.Length - 1; i ++ )
											{
												pp = pp + "\\" + ReplaceNotAllowed( s.Values[ i ] );
												Directory.CreateDirectory( pp );
												toks[ pp ] = s.Values[ i ];
											}
											// The counter runs across all groups, giving 001.pdf,
											// 002.pdf and so on, so names never clash inside a
											// folder.
											string file2 = (c ++).ToString("000") + ".pdf";
											file2 = pp + "\\" + file2;
											toks.Add( file2, s.Values[ s.Values.Length - 1 ] );
											File.Copy( s.Path, file2, true );
											news2.Pages.AddRange( s.Pages );
										}
										// Each group folder is merged into <folder>.pdf, and the
										// merged file keeps the concatenated page lists of its
										// parts for test translation.
										mr.ProcessFolder( full, full + ".pdf", toks );
										news2.Path = full + ".pdf";
										news.Add( news2 );
										try
										{
											Directory.Delete( full, true );
										}
										catch {}
									}
									try
									{
										File.Delete( firstS.Path );
									}
									catch
									{
									}
									foreach( Split s in splits )
									{
										try
										{
											File.Delete( s.Path );
										}
										catch {}
									}
									splits.Clear();

									// The merged files replace the parts: the first becomes firstS
									// and the rest become the boundary list processed below.
									firstS = news[ 0 ];
									for( int i = 1; i < news.Count; i ++ )
										splits.Add( news[ i ] );
								}

								// now process each file
								for( int i = 0; i <= splits.Count; i ++ )
								{
									Split currentS = null;
									if( i == 0 )
										currentS = firstS;
									else
										currentS = splits[ i - 1 ];

									bool r = false;
									// In test mode the part's page list maps its local pages back
									// to source pages while the part is processed.
									if( testResult != null )
									{
										testResult.ClearTranslation();
										foreach( int k in currentS.Pages )
											testResult.AddTranslation( k );
									}
									// Each part goes through the full template list again. The new
									// output folder, outputs and XML come from that call.
									error3 = ProcessFile( mdxRunner, templates, currentS.Path,
										errFolder, errLog, false, inFolder, skipConditions, active, 
										allowEmail, file, omd, files, redirectFolder, "", "", SplitOption.condition, 0, false, "",
										xml, dataOnly, false, replacePath, utf16, tested, false, false, ref r, ui, testResult, 
										null, false, templateFolder );

									if( testResult != null )
										testResult.ClearTranslation();
									try
									{
										if( File.Exists( currentS.Path ) )
											File.Delete( currentS.Path );
									}
									catch {}

									// exit from the loop
									if( r && error3.Length > 0 )
										break;
								}
								if( error3.Length > 0 )
								{
									// The last part error is reported. It is returned only when
									// this template's stop-on-error flag is set; otherwise the
									// source is still closed and counted as found.
									HandleError( file, errFolder, errLog, error3, dataOnly, replacePath, primary, false );
									if( stopOnError )
										return error3;
								}
							}

						if( !done )
						{
							// get extraction from the source file
							// we should determine whether the area should move the position in order to locate the 
							// terminal elements
							mdxRunner.ApplyOffsets( mx, rt, pgs );
							// A page index of -1 extracts over the whole document. Page shifts are
							// applied only outside test mode.
							Dictionary<string, KeyValuePair<string, string>> results = 
								mdxRunner.GetResult( mx, pgs, Path.GetFileName(origFile), inFolder, error, origFile, error + 
								"\\" + Path.GetFileName(origFile), rt, true, rt.MinHeight, false, 
								rt.GetLangId(), rt.OcrResolution, -1, testResult == null ? rt.PageShifts :  null );

							// When the anchors cannot be placed, the loop ends with found false,
							// so no further template is tried and the anchorage text joins the
							// final template error.
							if( results == null )
							{
								// we are not able to reagjust the anchorage
								error3 = PDFmdx.Resources.anchorage;
								found = false;
								break;
							}

							if( testResult != null )
							{
								// Test mode also extracts each page separately. An anchor whose
								// own area is blank clears the areas tied to it, and only areas
								// with a non-empty second value are recorded on the translated
								// page.
								for( int i = 0; i < pgs.Length; i ++ )
								{
									// add extraction from the terminal results
									Dictionary<string, KeyValuePair<string, string>> pageResults = 
										mdxRunner.GetResult( mx, pgs, Path.GetFileName(origFile), inFolder, error, 
										origFile, error + "\\" + Path.GetFileName(origFile), rt, true, rt.MinHeight, 
										false, rt.GetLangId(), rt.OcrResolution, i, 
										testResult == null ? rt.PageShifts :  null );

									if( rt.Anchors.SearchAnchors != null )
									{
										foreach( Anchor an in rt.Anchors.SearchAnchors )
										{
											string search = "";
											if( pageResults.ContainsKey( an.Area ) )
												search = pageResults[ an.Area ].Key;
											if( search.Trim().Length == 0 )
											{
												foreach( string san in an.Anchored )
												{
													if( pageResults.ContainsKey( san ) )
														pageResults[ san ] = new KeyValuePair<string, string>( "", "" );
												}
											}
										}
									}
									foreach( string k in pageResults.Keys )
									{
										foreach( RunnerArea ra in rt.AreaList )
										{
											if( ra.Name == k && pageResults[ ra.Name ].Value.Length > 0 )
											{
												testResult.AddPageData( testResult.TranslatePage( i + 1 ), 
													ra.Name, pageResults[ ra.Name ].Value, pageResults[ ra.Name ].Key );
												break;
											}
										}
									}
								}
							}


							// create idx string data
							Dictionary<string, string> areaDelims = new Dictionary<string, string>();
							foreach( RunnerArea ra in rt.AreaList )
							{
								string delim = rt.IdxDelim;
								// Areas with a known field type get no delimiter. For example,
								// with the delimiter '"', a text area is written "abc" and a typed
								// one 12.
								if( (rt.Types.ContainsKey( ra.Id ) && rt.Types[ ra.Id ] != MdxFieldType.Unknown ) )
									delim = "";
								areaDelims.Add( ra.Name, delim );
							}


							// determine final path
							string outPath = rt.FileName;

							// some substitutions
							string date = DateTime.Now.ToString( "yyyy/MM/dd");
							string time = DateTime.Now.ToString( "hh:mm:ss");
							string username = Environment.UserName;
							string wsname = Environment.MachineName;

							string dataFolder = rt.DataFolder;
							// Without its own data folder, data files go into the output folder.
							if( dataFolder.Length == 0 )
								dataFolder = rt.OutputFolder;

							string dataMode = rt.OutputLink;
							bool saveXml2 = rt.OutputXml;

							// The index syntax is copied several times: header and data forms for
							// delimited CSV output, and tab-separated forms for XLS output.
							string idxHeaderSyntax = rt.IdxSyntax;
							string idxDataSyntax = rt.IdxSyntax;
							string idxExt = rt.IdxExt;
							string idxSep = rt.IdxSep;
							string idxDelim = rt.IdxDelim;

							string fullIdxHeader = rt.IdxSyntax;
							string fullIdxdata = rt.IdxSyntax;
							bool addFullHeader = rt.IdxHeader;

							string fixIdxHeader = rt.IdxSyntax;
							string fixIdxdata = rt.IdxSyntax;

							// apply parameters
							error = error.Replace( "%DATE%", ReplaceNotAllowed(date) );
							error = error.Replace( "%TIME%", ReplaceNotAllowed(time) );
							error = error.Replace( "%USERNAME%", ReplaceNotAllowed(username) );
							error = error.Replace( "%WSNAME%", ReplaceNotAllowed(wsname) );
							error = error.Replace( "%TEMPLATE%", kv.Key );
							error = error.Replace( "%LAYOUT%", kv.Value );
							foreach( string k in results.Keys )
							{
								error = ReplaceField( error, k, ReplaceNotAllowed(results[ k ].Key) );
							}
							error = TrimUnsolvedFields( error );
							// apply parameters
							dataFolder = dataFolder.Replace( "%DATE%", ReplaceNotAllowed(date) );
							dataFolder = dataFolder.Replace( "%TIME%", ReplaceNotAllowed(time) );
							dataFolder = dataFolder.Replace( "%USERNAME%", ReplaceNotAllowed(username) );
							dataFolder = dataFolder.Replace( "%WSNAME%", ReplaceNotAllowed(wsname) );
							dataFolder = dataFolder.Replace( "%TEMPLATE%", kv.Key );
							dataFolder = dataFolder.Replace( "%LAYOUT%", kv.Value );
							foreach( string k in results.Keys )
							{
								dataFolder = ReplaceField( dataFolder, k, ReplaceNotAllowed(results[ k ].Key) );
							}
							dataFolder = TrimUnsolvedFields( dataFolder );
							
							// add separators
							idxHeaderSyntax = idxHeaderSyntax.Replace( "%DATE%", idxDelim + ReplaceNotAllowed(date) + idxDelim + idxSep );
							idxHeaderSyntax = idxHeaderSyntax.Replace( "%TIME%", idxDelim + ReplaceNotAllowed(time) + idxDelim + idxSep );
							idxHeaderSyntax = idxHeaderSyntax.Replace( "%USERNAME%", idxDelim + ReplaceNotAllowed(username) + idxDelim + idxSep );
							idxHeaderSyntax = idxHeaderSyntax.Replace( "%WSNAME%", idxDelim + ReplaceNotAllowed(wsname) + idxDelim + idxSep );
							idxHeaderSyntax = idxHeaderSyntax.Replace( "%TEMPLATE%", idxDelim + kv.Key + idxDelim + idxSep );
							idxHeaderSyntax = idxHeaderSyntax.Replace( "%LAYOUT%", idxDelim + kv.Value + idxDelim + idxSep );

							// The tab-separated form has no delimiters; each value simply ends
							// with a tab.
							idxDataSyntax = idxDataSyntax.Replace( "%DATE%", date + "\t");
							idxDataSyntax = idxDataSyntax.Replace( "%TIME%", time + "\t");
							idxDataSyntax = idxDataSyntax.Replace( "%USERNAME%", username + "\t");
							idxDataSyntax = idxDataSyntax.Replace( "%WSNAME%", wsname + "\t");
							idxDataSyntax = idxDataSyntax.Replace( "%TEMPLATE%", kv.Key + "\t");
							idxDataSyntax = idxDataSyntax.Replace( "%LAYOUT%", kv.Value + "\t");

							fullIdxdata = idxHeaderSyntax;
							fixIdxdata = idxDataSyntax;

							// determine active areas
							bool oneGroup = true;
							foreach( RunnerArea ra in rt.AreaList )
							{
								if( !ra.Group )
								{
									oneGroup = false;
									break;
								}
							}

							// Without groups, area values go straight into the single data row.
							// Separator and delimiter characters inside a value become '_'; for
							// example, "a;b" with ';' becomes "a_b".
							if( !rt.DefineGroup )
							{
								foreach( string k in results.Keys )
								{
									fullIdxdata = ReplaceField( fullIdxdata, k, areaDelims[ k ] + results[ k ].Key.Replace( idxSep, "_" ).Replace( idxDelim, "_" ) + areaDelims[ k ] + idxSep );
									fixIdxdata = ReplaceField( fixIdxdata, k, results[ k ].Key + "\t" );
								}
							}

							fullIdxdata += "\r\n";
							fixIdxdata += "\r\n";

							// The header row replaces each token with its column name, wrapped in
							// the same delimiter and separator as the data.
							fullIdxHeader = fullIdxHeader.Replace( "%DATE%", idxDelim + "DATE" + idxDelim + idxSep );
							fullIdxHeader = fullIdxHeader.Replace( "%TIME%", idxDelim + "TIME" + idxDelim + idxSep );
							fullIdxHeader = fullIdxHeader.Replace( "%USERNAME%", idxDelim + "USERNAME" + idxDelim + idxSep );
							fullIdxHeader = fullIdxHeader.Replace( "%WSNAME%", idxDelim + "WSNAME" + idxDelim + idxSep );
							fullIdxHeader = fullIdxHeader.Replace( "%PROFILE-CATEGORY%", idxDelim + "PROFILE-CATEGORY" + idxDelim + idxSep );
							fullIdxHeader = fullIdxHeader.Replace( "%TEMPLATE%", idxDelim + "TEMPLATE" + idxDelim + idxSep );
							fullIdxHeader = fullIdxHeader.Replace( "%LAYOUT%", idxDelim + "LAYOUT" + idxDelim + idxSep );
							fullIdxHeader = fullIdxHeader.Replace( "%FILENAME%", idxDelim + "FILENAME" + idxDelim + idxSep );
							fullIdxHeader = fullIdxHeader.Replace( "%FOLDER%", idxDelim + "FOLDER" + idxDelim + idxSep );
							fullIdxHeader = fullIdxHeader.Replace( "%FULLPATH%", idxDelim + "FULLPATH" + idxDelim + idxSep );
							fullIdxHeader = fullIdxHeader.Replace( "%OUTFILENAME%", idxDelim + "OUTFILENAME" + idxDelim + idxSep );
							fullIdxHeader = fullIdxHeader.Replace( "%OUTFOLDER%", idxDelim + "OUTFOLDER" + idxDelim + idxSep );
							fullIdxHeader = fullIdxHeader.Replace( "%OUTPATH%", idxDelim + "OUTPATH" + idxDelim + idxSep );
							foreach( RunnerArea ra in rt.AreaList )
							{
								fullIdxHeader = ReplaceField( fullIdxHeader, ra.Name, idxDelim + ra.Name + idxDelim + idxSep );
							}

							fixIdxHeader = fixIdxHeader.Replace( "%DATE%", "DATE\t");
							fixIdxHeader = fixIdxHeader.Replace( "%TIME%", "TIME\t");
							fixIdxHeader = fixIdxHeader.Replace( "%USERNAME%", "USERNAME\t");
							fixIdxHeader = fixIdxHeader.Replace( "%WSNAME%", "WSNAME\t");
							fixIdxHeader = fixIdxHeader.Replace( "%PROFILE-CATEGORY%", "PROFILE-CATEGORY\t");
							fixIdxHeader = fixIdxHeader.Replace( "%TEMPLATE%", "TEMPLATE\t");
							fixIdxHeader = fixIdxHeader.Replace( "%LAYOUT%", "LAYOUT\t");
							fixIdxHeader = fixIdxHeader.Replace( "%FILENAME%", "FILENAME\t");
							fixIdxHeader = fixIdxHeader.Replace( "%FOLDER%", "FOLDER\t");
							fixIdxHeader = fixIdxHeader.Replace( "%FULLPATH%", "FULLPATH\t");
							fixIdxHeader = fixIdxHeader.Replace( "%OUTFILENAME%", "OUTFILENAME\t");
							fixIdxHeader = fixIdxHeader.Replace( "%OUTFOLDER%", "OUTFOLDER\t");
							fixIdxHeader = fixIdxHeader.Replace( "%OUTPATH%", "OUTPATH\t");
							foreach( RunnerArea ra in rt.AreaList )
							{
								fixIdxHeader = ReplaceField( fixIdxHeader, ra.Name, ra.Name + "\t" );
							}
							// check paths
							if( !dataOnly && testResult == null )
							{
								try
								{
									if( testResult == null )
										CreateFolder( error );
								}
								catch
								{
									mx.Close();
									error3 = PDFmdx.Resources.output;
									HandleError( file, errFolder, errLog, error3, dataOnly, replacePath, primary, false );
									return error3;
								}
							}
							try
							{
								// The data folder is created in every non-test run, data-only
								// included.
								if( testResult == null )
									CreateFolder( dataFolder );
							}
							catch
							{
								mx.Close();
								error3 = PDFmdx.Resources.data;
								HandleError( file, errFolder, errLog, error3, dataOnly, replacePath, primary, false );
								return error3;
							}

							string dataFile = dataFolder + "\\" + kv.Key + ".txt";
							string idxFile = dataFolder + "\\" + kv.Key + ".idx";

							outPath = outPath.Replace( "%DATE%", ReplaceNotAllowed(date) );
							outPath = outPath.Replace( "%TIME%", ReplaceNotAllowed(time) );
							outPath = outPath.Replace( "%USERNAME%", ReplaceNotAllowed(username) );
							outPath = outPath.Replace( "%WSNAME%", ReplaceNotAllowed(wsname) );
							outPath = outPath.Replace( "%FILENAME%", Path.GetFileNameWithoutExtension( file ) );
							outPath = outPath.Replace( "%TEMPLATE%", kv.Key );
							outPath = outPath.Replace( "%LAYOUT%", kv.Value );
							// counter
							if( outPath.IndexOf( "%COUNTER%" ) >= 0 )
							{
								int i = MdxCounter.GetCounter( kv.Key );
								outPath = outPath.Replace( "%COUNTER%", i.ToString( "0000" ) );
								MdxCounter.SetCounter( kv.Key, i + 1 );
							}

							// field data
							XmlElement xDoc = null;
							XmlElement xFields = null;
							// export data in xml only if we have no test-localization
							if( testResult == null )
							{
								// The document, fields and group elements are added as siblings
								// under the root, not nested in one another. The page size comes
								// from the first page only.
								xDoc = xml.CreateElement( "document" );
								xParent.AppendChild( xDoc );
								xFields = xml.CreateElement( "fields" );
								xParent.AppendChild( xFields );
								XmlElement xGroup = xml.CreateElement( "group" );
								xParent.AppendChild( xGroup );

								XmlAttribute template = xml.CreateAttribute( "template" );
								template.Value = kv.Key;
								xDoc.Attributes.Append( template );
								XmlAttribute layout = xml.CreateAttribute( "layout" );
								layout.Value = kv.Value;
								xDoc.Attributes.Append( layout );
								XmlAttribute inname = xml.CreateAttribute( "inname" );
								inname.Value = Path.GetFileNameWithoutExtension( file );
								xDoc.Attributes.Append( inname );
								XmlAttribute date2 = xml.CreateAttribute( "date" );
								date2.Value = date;
								xDoc.Attributes.Append( date2 );
								XmlAttribute time2 = xml.CreateAttribute( "time" );
								time2.Value = time;
								xDoc.Attributes.Append( time2 );

								XmlElement xPage = xml.CreateElement( "pagesize" );
								xDoc.AppendChild( xPage );
								XmlAttribute width = xml.CreateAttribute( "width" );
								width.Value = pgs[ 0 ].Size.Width.ToString( "0.##" );
								xPage.Attributes.Append( width );
								XmlAttribute height = xml.CreateAttribute( "height" );
								height.Value = pgs[ 0 ].Size.Height.ToString( "0.##" );
								xPage.Attributes.Append( height );
							
							}

							foreach( string k in results.Keys )
							{
								outPath = ReplaceField( outPath, k, ReplaceNotAllowed(results[ k ].Key) );
							}
							// Field values are filled into the output name before leftovers are
							// stripped, so a missing value leaves no %area-% text in the file
							// name.
							outPath = TrimUnsolvedFields( outPath );

							// In data-only mode no copy is made, and the replacement path stands
							// for the output. Otherwise the output is folder\name plus the source
							// extension.
							string fin = "";
							if( dataOnly )
							{
								fin = replacePath;
							}
							else
								fin = error + "\\" + outPath + Path.GetExtension( file );
							if( !dataOnly && File.Exists( fin ) )
							{
								// An existing output is never overwritten. For example, with
								// "out\Inv.pdf" present, it tries "out\Inv_1.pdf", then "_2", and
								// so on.
								for( int i = 1; true; i ++ )
								{
									fin = error + "\\" + outPath + "_" + i.ToString() + Path.GetExtension(file);
									if( !File.Exists( fin ) )
										break;
								}
							}

							if( testResult == null )
							{
								XmlAttribute outName = xml.CreateAttribute( "outname" );
								outName.Value = Path.GetFileNameWithoutExtension( fin );
								xDoc.Attributes.Append( outName );
								XmlAttribute outPath2 = xml.CreateAttribute( "outpath" );
								outPath2.Value = fin;
								xDoc.Attributes.Append( outPath2 );
							}

							// export values
							string out1 = "";
							string out2 = "";
							// Every area gets an entry, empty if not extracted, so the lookups by
							// area name below never miss.
							foreach( RunnerArea ra in rt.AreaList )
							{
								if( !results.ContainsKey( ra.Name ) )
									results.Add( ra.Name, new KeyValuePair<string,string>( "", "" ) );
							}
							string out3 = "";
							foreach( RunnerArea ra in rt.AreaList )
							{
								// out1 collects the column names ("A;B;PATH"). out3 gets one line
								// of area values, ending with the output path, unless every area
								// is a group area.
								out1 = out1 + ra.Name + ";";
								if( !oneGroup )
								{
									out3 += results[ ra.Name ].Key + ";";
									if( testResult == null )
									{
										XmlElement xp = xml.CreateElement( "area" );
										XmlAttribute xName = xml.CreateAttribute( "name" );
										xName.Value = ra.Name;
										xp.Attributes.Append( xName );
										XmlAttribute xVal = xml.CreateAttribute( "value" );
										xVal.Value = results[ ra.Name ].Key;
										xp.Attributes.Append( xVal );
										XmlAttribute xPage = xml.CreateAttribute( "page" );
										// Area pages are stored 0-based and written 1-based.
										xPage.Value = (ra.Page + 1).ToString();
										xp.Attributes.Append( xPage );

										XmlElement xStart = xml.CreateElement( "start" );
										xp.AppendChild( xStart );
										XmlAttribute x1 = xml.CreateAttribute( "left" );
										x1.Value = ra.Rect.X.ToString( "0.##" );
										xStart.Attributes.Append( x1 );
										XmlAttribute x2 = xml.CreateAttribute( "top" );
										x2.Value = ra.Rect.Y.ToString( "0.##" );
										xStart.Attributes.Append( x2 );

										XmlElement xSize = xml.CreateElement( "start" );
										xp.AppendChild( xSize );
										XmlAttribute x3 = xml.CreateAttribute( "width" );
										x3.Value = ra.Rect.Width.ToString( "0.##" );
										xSize.Attributes.Append( x3 );
										XmlAttribute x4 = xml.CreateAttribute( "height" );
										x4.Value = ra.Rect.Height.ToString( "0.##" );
										xSize.Attributes.Append( x4 );
										xFields.AppendChild( xp );
									}
								}
							}
							out1 += "PATH";
							if( out3.Length > 0 )
								out2 = out2 + out3 + fin + "\r\n";

							if( testResult == null )
							{
								XmlAttribute xPath = xml.CreateAttribute( "output-path" );
								xPath.Value = fin;
								xParent.Attributes.Append( xPath );
							}

							// export groups
							bool iihavegroup = false;
							// Group records are found by sliding the group band down each page in
							// 0.2 steps, from TopGroup to the point where the band still fits
							// above BottomGroup.
							if( rt.DefineGroup )
							{
								List<RunnerArea> groups = new List<RunnerArea>();
								foreach( RunnerArea ra in rt.AreaList )
								{
									if( ra.Group )
										groups.Add( ra );
								}
								mdxRunner.ApplyOffsets( mx, rt, pgs );
								for( int i = 0; i < pgs.Length; i ++ )
								{
									// apply parameters which define the group offset
									int ppp = i;
									if( testResult != null )
										ppp = testResult.TranslatePage( i );
									for( float k = rt.TopGroup; k < rt.BottomGroup - (rt.GroupBottom - 
										rt.GroupTop); k += 0.2f )
									{
										// get effective search
										Dictionary<string, KeyValuePair<string,string>> vals2 = 
											mdxRunner.GetGroupResult( groups, rt, mx, pgs, 
											Path.GetFileName(origFile), inFolder, error, origFile, 
											error + "\\" + Path.GetFileName(origFile), kv.Key, kv.Value, true, 
											rt.MinHeight, i, k - rt.GroupTop, rt.GetLangId(), rt.OcrResolution );
										// group match
										if( mdxRunner.MatchCondition( groups, mx, 
											rt.GroupConditions.Conditions.Length == 0 ? null :
											rt.GroupConditions, pgs, rt, 
											true, rt.MinHeight, k - rt.GroupTop, -1, i, "G", kv.Value ) == "" )
										{
											// should the rest of the areas match
											for( float jj = -2; jj < 2; jj += 0.2f )
											{
												Dictionary<string, KeyValuePair<string,string>> vals3 = 
													mdxRunner.GetGroupResult( groups, rt, mx, pgs, 
													Path.GetFileName(origFile), inFolder, error, origFile, 
													error + "\\" + Path.GetFileName(origFile), kv.Key, kv.Value, true, 
													rt.MinHeight, i, k + jj - rt.GroupTop, rt.GetLangId(), rt.OcrResolution );

												if( mdxRunner.MatchCondition( groups, mx, 
													rt.GroupConditions.Conditions.Length == 0 ? null :
													rt.GroupConditions, pgs, rt, 
													true, rt.MinHeight, k + jj - rt.GroupTop, -1, i, "D", kv.Value ) == "" )
												{
													foreach( string kk in vals3.Keys )
													{
														if( vals2.ContainsKey( kk ) )
														{
															if( vals3[ kk ].Key.Length > vals2[ kk ].Key.Length )
																vals2[ kk ] = vals3[ kk ];
														}
													}
												}
											}
											// With SkipGroup set, the first record found clears
											// the document-level line, leaving only record lines
											// in the IDX output.
											if( !iihavegroup )
											{
												iihavegroup = true;
												if( rt.SkipGroup )
													out2 = "";
											}

											if( testResult != null )
											{
												TestPage tp = testResult.GetPage( ppp + 1 );
												TestGroup grp = new TestGroup( ppp + 1 );
												foreach( string kkk in vals2.Keys )
												{
													foreach( RunnerArea ra in rt.AreaList )
													{
														if( ra.Name == kkk )
														{
															grp.AddTriade( new TestTriade( kkk, 
																vals2[ kkk ].Value, vals2[ kkk ].Key ) );
															break;
														}
													}
												}
												tp.AddGroup( grp );
											}


											if( testResult == null )
											{
												XmlElement xRec = xml.CreateElement( "record" );
												xParent.AppendChild( xRec );

												foreach( RunnerArea ra in rt.AreaList )
												{
													// The IDX line for a record uses the group value
													// when present and the document-level value
													// otherwise.
													out2 += ( vals2.ContainsKey( ra.Name ) ? vals2[ ra.Name ].Key : results[ ra.Name ].Key ) + ";";
													XmlElement xp = xml.CreateElement( "area" );
													XmlAttribute xName = xml.CreateAttribute( "name" );
													xName.Value = ra.Name;
													xp.Attributes.Append( xName );
													XmlAttribute xVal = xml.CreateAttribute( "value" );
													xVal.Value = results[ ra.Name ].Key;
													foreach( string kk in vals2.Keys )
													{
														if( kk == ra.Name )
														{
															xVal.Value = vals2[ kk ].Key;
															break;
														}
													}
													xp.Attributes.Append( xVal );

													XmlAttribute xPage = xml.CreateAttribute( "page" );
													xPage.Value = (i + 1).ToString();
													xp.Attributes.Append( xPage );

													XmlElement xStart = xml.CreateElement( "start" );
													xp.AppendChild( xStart );
													XmlAttribute x1 = xml.CreateAttribute( "left" );
													x1.Value = ra.Rect.X.ToString( "0.##" );
													xStart.Attributes.Append( x1 );
													XmlAttribute x2 = xml.CreateAttribute( "top" );
													// The top written is the band offset k, not the
													// area's designed top.
													x2.Value = k.ToString( "0.##" );
													xStart.Attributes.Append( x2 );

													XmlElement xSize = xml.CreateElement( "start" );
													xp.AppendChild( xSize );
													XmlAttribute x3 = xml.CreateAttribute( "width" );
													x3.Value = ra.Rect.Width.ToString( "0.##" );
													xSize.Attributes.Append( x3 );
													XmlAttribute x4 = xml.CreateAttribute( "height" );
													x4.Value = ra.Rect.Height.ToString( "0.##" );
													xSize.Attributes.Append( x4 );
													xRec.AppendChild( xp );
												}
											}

											out2 = out2 + fin + "\r\n";

											// Record rows are built from the syntax holding only
											// general values, with group values overriding
											// document ones. In grouped mode the first row of
											// fullIdxdata has no area values; its fields are
											// removed later by TrimUnsolvedFields.
											string idxData = idxHeaderSyntax;
											string idxData2 = idxDataSyntax;
											foreach( string kkk in results.Keys )
											{
												string vvv = results[ kkk ].Key;
												foreach( string kk in vals2.Keys )
												{
													if( kk == kkk )
													{
														vvv = vals2[ kk ].Key;
														break;
													}
												}
												idxData = ReplaceField( idxData, kkk, areaDelims[ kkk ] + ReplaceNotAllowed(vvv)  + areaDelims[ kkk ] + idxSep );
												idxData2 = ReplaceField( idxData2, kkk, vvv + "\t" );
											}
											fullIdxdata = fullIdxdata + idxData + "\r\n";
											fixIdxdata = fixIdxdata + idxData2 + "\r\n";

											// move the scan region
											float h = 10;
											foreach( RunnerArea ra in rt.AreaList )
											{
												if( ra.Group )
												{
													if( ra.Rect.Height < h )
														h = ra.Rect.Height;
												}
											}
											k += h;
										}

									}
								}
							}

							// save the initial file
							error3 = "";
							// Data-only and test runs make no copy, so the engine is simply
							// closed.
							if( dataOnly || testResult != null )
							{
								mx.Close();
							}
							else
							{
								try
								{
									// Existing outputs are avoided by the name search above; the
									// overwrite flag only matters if a file appears in between.
									// Each output path is added to the caller's list.
									File.Copy( file, fin, true );
									if( files != null )
										files.Add( fin );
								}
								catch
								{ 
									// If the copy fails, the partly written output is deleted and
									// the copy error is returned.
									mx.Close();
									error3 = PDFmdx.Resources.copy;
									HandleError( file, errFolder, errLog, error3, dataOnly, replacePath, primary, false );
									try
									{
										File.Delete( fin );
									}
									catch {}
									return error3;
								}

								string[] metaInfo = new string[ 5 ];
								metaInfo[ 0 ] = rt.MetaAuthor;
								metaInfo[ 1 ] = rt.MetaCreator;
								metaInfo[ 2 ] = rt.MetaKeywords;
								metaInfo[ 3 ] = rt.MetaSubject;
								metaInfo[ 4 ] = rt.MetaTitle;
								for( int k = 0; k < 5; k ++ )
								{
									if( testResult == null )
									{
										// %SOURCE-METADATA% takes the input's value at the same
										// position. For example, the Title template gets the
										// input's Title.
										metaInfo[ k ] = metaInfo[ k ].Replace( "%SOURCE-METADATA%", omd[ k ] );
										metaInfo[ k ] = metaInfo[ k ].Replace( "%DATE%", date );
										metaInfo[ k ] = metaInfo[ k ].Replace( "%TIME%", time );
										metaInfo[ k ] = metaInfo[ k ].Replace( "%USERNAME%", username );
										metaInfo[ k ] = metaInfo[ k ].Replace( "%WSNAME%", wsname );
										metaInfo[ k ] = metaInfo[ k ].Replace( "%TEMPLATE%", kv.Key );
										metaInfo[ k ] = metaInfo[ k ].Replace( "%LAYOUT%", kv.Value );
									}
									foreach( string kk in results.Keys )
									{
										string vvv = results[ kk ].Key;
										metaInfo[ k ] = ReplaceField( metaInfo[ k ], kk, vvv );
									}
								}

								// apply underlay and overlay stationeries
								if( testResult == null )
								{
									bool addUnderlay2 = rt.UseUnderlay;
									bool addOverlay2 = rt.UseOverlay;
									string underlayPath2 = rt.UnderlayPath;
									string overlayPath2 = rt.OverlayPath;

									string errFolder2 = errFolder;

									// With MultiStationery, the underlay and overlay are picked by
									// rules on first-page area text, and failures go to the
									// template's own error folder.
									if( rt.MultiStationery )
									{
										errFolder2 = rt.MultiError;
										addUnderlay2 = false;
										addOverlay2 = false;
										underlayPath2 = "";
										overlayPath2 = "";
										bool hasMulti = false;

										// create the error folder
										if( !Directory.Exists( rt.MultiError ) )
										{
											try
											{
												Directory.CreateDirectory( rt.MultiError );
											}
											catch( Exception exc )
											{
												// If that folder cannot be created, the normal error
												// folder is used. The exception text then reaches
												// the generic stationery error path below, which
												// returns an empty string.
												errFolder2 = errFolder;
												hasMulti = true;
												error3 = exc.Message;
											}
										}
										if( !hasMulti )
										{
											try
											{
												// validate templates
												if( rt.MultiStationaries.Count == 0 )
													hasMulti = true;
												if( !hasMulti )
												{
													foreach( MultiStationery ms in rt.MultiStationaries )
													{
														if( ms.FilePath.Length == 0 || ms.Condition.Length == 0 )
														{
															hasMulti = true;
															break;
														}
													}
												}

												// determine the templates
												if( !hasMulti )
												{
													foreach( MultiStationery ms in rt.MultiStationaries )
													{
														// underlay or overlay
														if( ms.Overlay == MultiStationery.typeEnum.underlay && underlayPath2.Length > 0 )
															continue;
														if( ms.Overlay == MultiStationery.typeEnum.overlay && overlayPath2.Length > 0 )
															continue;

														string match = ms.Value.ToLower();
														// process conditions
														foreach( RunnerArea ra in rt.AreaList )
														{
															if( ra.Name.ToLower() == ms.Condition.ToLower() )
															{
																// Both sides are lowercased, so all four modes are
																// case-insensitive. For example, in contains mode,
																// value "Paid" matches the text "invoice paid".
																string field = mdxRunner.GetText( mx, ra.Name, pgs[ 0 ], 0, rt ).ToLower();
																bool match2 = false;
																if( ms.Mode == MultiStationery.modeEnum.match )
																{
																	if( field == match )
																		match2 = true;
																}
																// contains
																if( ms.Mode == MultiStationery.modeEnum.contains )
																{
																	match2 = field.Contains( match );
																}
																// starts with
																if( ms.Mode == MultiStationery.modeEnum.strart )
																{
																	match2 = field.StartsWith( match );
																}
																// ends with
																if( ms.Mode == MultiStationery.modeEnum.end )
																{
																	match2 = field.EndsWith( match );
																}
																// matched
																if( match2 )
																{
																	if( ms.Overlay == MultiStationery.typeEnum.underlay )
																		underlayPath2 = ms.FilePath;
																	else
																		overlayPath2 = ms.FilePath;
																	break;
																}
															}
														}
													}

													// no match means error
													if( underlayPath2.Length == 0 && overlayPath2.Length == 0 )
													{
														hasMulti = true;
													}
													else
													{
														foreach( RunnerArea ra in rt.AreaList )
														{
															// Placeholders in the chosen paths are filled with
															// trimmed, lowercased first-page area text, and the
															// resulting file must exist.
															string field = mdxRunner.GetText( mx, ra.Name, pgs[ 0 ], 0, rt ).ToLower();
															field = mdxRunner.TrimField( field, rt, ra );
															if( underlayPath2.Length > 0 )
																underlayPath2 = ReplaceField( underlayPath2, ra.Name, field );
															if( overlayPath2.Length > 0 )
																overlayPath2 = ReplaceField( overlayPath2, ra.Name, field );
														}
														// file not exists means error
														if( underlayPath2.Length > 0 )
														{
															if( !File.Exists( underlayPath2 ) )
																hasMulti = true;
														}
														if( !hasMulti )
														{
															if( overlayPath2.Length > 0 )
															{
																if( !File.Exists( overlayPath2 ) ) 
																	hasMulti = true;
															}
														}
														if( !hasMulti )
														{
															if( underlayPath2.Length > 0 )
																addUnderlay2 = true;
															if( overlayPath2.Length > 0 )
																addOverlay2 = true;
														}
													}
												}
												if( hasMulti )
												{
													// A failed selection copies the input to the error
													// folder under a unique name based on the output
													// name, deletes both the output and the input, and
													// returns "-", which layout-splitting callers treat
													// as handled.
													error3 = PDFmdx.Resources.overlay + " " + error3;
													mx.Close();
													HandleError( file, errFolder2, errLog, error3, dataOnly, outPath + 
														Path.GetExtension( file ), primary, true );
													try
													{
														File.Delete( fin );
														File.Delete( file );
													}
													catch {}
													return "-";
												}
											}
											catch( Exception exc )
											{
												error3 = exc.Message;
											}
										}
									}

									if( error3.Length == 0 )
									{
										// AddStationery runs even with both layers off, because it
										// also writes the template metadata into the output.
										error3 = AddStationery( addUnderlay2, addOverlay2, fin, underlayPath2, overlayPath2, rt.StationeryMethod, rt.StationeryPages, metaInfo );
									}
									// A stationery failure is reported and the output deleted, but
									// the method returns an empty string, so callers carry on as
									// if it succeeded.
									if( error3.Length > 0 )
									{
										mx.Close();
										HandleError( file, errFolder, errLog, error3, dataOnly, "", primary, false );
										try
										{
											File.Delete( fin );
										}
										catch {}
										return "";
									}

									if( rt.SignDocument )
									{
										// Signing works on the finished output. A failure deletes
										// it and returns the error.
										error3 = SignDocument( fin, rt );
										if( error3.Length > 0 )
										{
											mx.Close();
											HandleError( file, errFolder, errLog, error3, dataOnly, replacePath, primary, false );
											try
											{
												File.Delete( fin );
											}
											catch {}
											return error3;
										}
									}
								}
							}


							// index/csv file
							string csvFile = dataFolder + "\\" + Path.GetFileNameWithoutExtension(fin) + "." + idxExt;
							string xlsFile = dataFolder + "\\" + Path.GetFileNameWithoutExtension(fin) + ".xls";
							string xmlFile = dataFolder + "\\" + Path.GetFileNameWithoutExtension(fin) + ".xml";

							string fullCsvText = "";
							string fixCsvText = "";

							if( dataMode == "XLS" || dataMode == "CSV" )
							{
								if( rt.SingleCsv )
								{
									csvFile = dataFolder + "\\" + ReplaceNotAllowed(rt.CsvName) + "." + idxExt;
									xlsFile = dataFolder + "\\" + ReplaceNotAllowed(rt.CsvName) + ".xls";
								}

								// parse vars
								fullCsvText = fullIdxdata.Replace( "%FILENAME%", idxDelim + Path.GetFileName(file) + idxDelim + idxSep );
								fullCsvText = fullCsvText.Replace( "%FOLDER%", idxDelim + Path.GetDirectoryName(file) + idxDelim + idxSep );
								fullCsvText = fullCsvText.Replace( "%FULLPATH%", idxDelim + file + idxDelim + idxSep );
								fullCsvText = fullCsvText.Replace( "%OUTFILENAME%", idxDelim + Path.GetFileNameWithoutExtension(fin) + idxDelim + idxSep );
								fullCsvText = fullCsvText.Replace( "%OUTFOLDER%", idxDelim + Path.GetDirectoryName(fin) + idxDelim + idxSep );
								fullCsvText = fullCsvText.Replace( "%OUTPATH%", idxDelim + fin + idxDelim + idxSep );
								fullCsvText = TrimUnsolvedFields( fullCsvText );
								fixCsvText = fixIdxdata.Replace( "%FILENAME%", Path.GetFileName(file) + "\t");
								fixCsvText = fixCsvText.Replace( "%FOLDER%", Path.GetDirectoryName(file) + "\t");
								fixCsvText = fixCsvText.Replace( "%FULLPATH%", file + "\t");
								fixCsvText = fixCsvText.Replace( "%OUTFILENAME%", Path.GetFileNameWithoutExtension(fin) + "\t");
								fixCsvText = fixCsvText.Replace( "%OUTFOLDER%", Path.GetDirectoryName(fin) + "\t");
								fixCsvText = fixCsvText.Replace( "%OUTPATH%", fin + "\t");
								fixCsvText = TrimUnsolvedFields( fixCsvText );

								// add header if necessary
								if( ( dataMode == "CSV" && !File.Exists(csvFile) ) || 
									( dataMode == "XLS" && !File.Exists(xlsFile) ))
								{
									if( addFullHeader )
									{

										fullCsvText = fullIdxHeader + "\r\n" + fullCsvText;
										fixCsvText = fixIdxHeader + "\r\n" + fixCsvText;
									}
								}
							}

							// Email goes out only when the caller allows it, the template asks for
							// it, and the run is not a test.
							if( allowEmail && rt.SendEmail && testResult == null )
							{
								List<string> ers = new List<string>();
								try
								{
									// test whether to extract addresses from steam
									if( rt.EMailSettings.EmailExtraction )
									{
										if( rt.EMailSettings.PageMode )
										{
											List<string> ncs = new List<string>();
											for( int i = 0; i < pgs.Length; i ++ )
											{
												// filter pages
												if( !CheckPage( i + 1, rt.EMailSettings.PagesList.Replace( "$", ( pgs.Length + 1 ).ToString() ) ) )
													continue;
												// add the addresses from the pdf file
												string ncss = mx.GetText( i, new RectangleF( new PointF( 0, 0 ),
													pgs[ i ].Size ), true, rt.MinHeight, 
													rt.GetLangId(), rt.EMailSettings.OcrSettings, rt.OcrResolution );
												// Addresses found in the page text are added once
												// each (case-insensitive), leaving out the
												// template's excluded addresses.
												string[] vcc = EMailHelper.ExtractAddresses( ncss );
												foreach( string cc in vcc )
												{
													bool found2 = false;
													foreach( string cc2 in ncs )
													{
														if( cc.ToLower() == cc2.ToLower() )
														{
															found2 = true;
															break;
														}
													}

													// exclude list of addresses
													foreach( string cc2 in rt.EMailSettings.ExcludeList )
													{
														if( cc2.ToLower() == cc.ToLower() )
														{
															found2 = true;
															break;
														}
													}
													if( !found2 )
														ncs.Add( cc );
												}
												// add addresses from control file
												foreach( string s in rt.EMailSettings.To )
												{
													ncs.Add( s );
												}

											}
											rt.EMailSettings.To = ncs.ToArray();
										}
										else
										{
											string ncs = "";
											// The field must name an extracted area. If it does
											// not, the lookup throws and the outer catch turns it
											// into an email error.
											ncs = results[ rt.EMailSettings.Field ].Key;
											if( ncs.Length > 0 )
											{
												// extract email addresses from index files
												if( rt.EMailSettings.Key )
												{
													if( File.Exists( rt.EMailSettings.EmailPath ) )
													{
														try
														{
															Aspose.Cells.Workbook wb = new Aspose.Cells.Workbook( rt.EMailSettings.EmailPath );
															Aspose.Cells.Worksheet ws = wb.Worksheets[ 0 ];
															int idxCol = -1;
															int emlCol = -1;
															for( int i = 0; i <= ws.Cells.MaxColumn; i ++ )
															{
																if( ( ws.Cells[ 0, i ].Value ).ToString().ToLower() == rt.EMailSettings.KeyCol.ToLower() )
																	idxCol = i;
																if( ( ws.Cells[ 0, i ].Value ).ToString().ToLower() == rt.EMailSettings.EmailCol.ToLower() )
																	emlCol = i;
															}
															if( idxCol >= 0 && emlCol >= 0 )
															{
																for( int i = 1; i <= ws.Cells.MaxRow; i ++ )
																{
																	// Lookup keys are compared lowercased, with leading
																	// spaces and zeros removed. For example, "00123"
																	// matches "123". The first matching row replaces To
																	// with that single address.
																	string a = ( ws.Cells[ i, idxCol ].Value ).ToString().ToLower().TrimStart( new char[]{ ' ', '0' } );
																	string b = ncs.ToLower().TrimStart( new char[]{ ' ', '0' } );
																	if( a == b )
																	{
																		rt.EMailSettings.To = new string[ 1 ];
																		rt.EMailSettings.To[ 0 ] = ( ws.Cells[ i, emlCol ].Value ).ToString();
																		break;
																	}
																}
															}
														}
														catch
														{
														}
													}
												}
											}
										}
									}
									if( rt.EMailSettings.To != null && rt.EMailSettings.To.Length > 0 )
									{
										foreach( string kk in results.Keys )
										{
											string vvv = results[ kk ].Key;

											// Each field value is cut down to the addresses it
											// contains, joined with ';', so a To placeholder can
											// expand to several recipients that TestValidAddresses
											// later splits.
											string[] addrs = EMailHelper.ExtractAddresses( vvv );
											if( addrs.Length == 0 )
												vvv = "";
											else
											{
												vvv = "";
												foreach( string a in addrs )
												{
													vvv = vvv + a + ";";
												}
												vvv = vvv.TrimEnd( new char[]{ ':' } );
											}
											for( int i = 0; i < rt.EMailSettings.To.Length; i ++ )
											{
												rt.EMailSettings.To[ i ] = ReplaceField( rt.EMailSettings.To[ i ], kk, vvv );
											}
										}
										// Invalid or unfilled addresses are dropped and reported.
										// If none remain, the "to" error is recorded and nothing
										// is sent.
										rt.EMailSettings.To = TestValidAddresses( rt.EMailSettings.To, ers );
										if( rt.EMailSettings.To != null && rt.EMailSettings.To.Length > 0 )
										{
											if( rt.EMailSettings.Cc != null )
											{
												foreach( string kk in results.Keys )
												{
													string vvv = results[ kk ].Key;
													// For Cc and Bcc, a field is used only when its
													// whole value is one valid address; otherwise the
													// placeholder becomes empty.
													if( !EMailHelper.ValidateAddress( vvv ) )
														vvv = "";
													for( int i = 0; i < rt.EMailSettings.Cc.Length; i ++ )
													{
														rt.EMailSettings.Cc[ i ] = ReplaceField( rt.EMailSettings.Cc[ i ], kk, vvv );
													}
												}
												rt.EMailSettings.Cc = TestValidAddresses( rt.EMailSettings.Cc, ers );
											}
											if( rt.EMailSettings.Bcc != null )
											{
												foreach( string kk in results.Keys )
												{
													string vvv = results[ kk ].Key;
													if( !EMailHelper.ValidateAddress( vvv ) )
														vvv = "";
													for( int i = 0; i < rt.EMailSettings.Bcc.Length; i ++ )
													{
														rt.EMailSettings.Bcc[ i ] = ReplaceField( rt.EMailSettings.Bcc[ i ], kk, vvv );
													}
												}
												rt.EMailSettings.Bcc = TestValidAddresses( rt.EMailSettings.Bcc, ers );
											}
											foreach( string kk in results.Keys )
											{
												string vvv = results[ kk ].Key;
												rt.EMailSettings.Subject = ReplaceField( rt.EMailSettings.Subject, kk, vvv);
												rt.EMailSettings.TextBody = ReplaceField( rt.EMailSettings.TextBody, kk, vvv );	
												// The HTML body gets the values HTML-encoded; the
												// subject and text body get them as they are.
												rt.EMailSettings.HtmlBody = ReplaceField( rt.EMailSettings.HtmlBody, kk, HtmlEncode( vvv ) );	
											}
											rt.EMailSettings.Subject = TrimUnsolvedFields( rt.EMailSettings.Subject );
											rt.EMailSettings.TextBody = TrimUnsolvedFields( rt.EMailSettings.TextBody );
											rt.EMailSettings.HtmlBody = TrimUnsolvedFields( rt.EMailSettings.HtmlBody );

											// common parameter replacement
											rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace( "%DATE%", date);
											rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace( "%DATE%", date );	
											rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace( "%DATE%", date );	
											rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace( "%TIME%", time );
											rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace( "%TIME%", time );	
											rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace( "%TIME%", time );	
											rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace( "%USERNAME%", username );
											rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace( "%USERNAME%", username );	
											rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace( "%USERNAME%", username );	
											rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace( "%WSNAME%", wsname );
											rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace( "%WSNAME%", wsname );	
											rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace( "%WSNAME%", wsname );	
											string fname = Path.GetFileNameWithoutExtension( file );
											rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace( "%FILENAME%", fname );
											rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace( "%FILENAME%", fname );	
											rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace( "%FILENAME%", fname );	
											rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace( "%FILEPATH%", dataOnly ? replacePath : origFile );
											rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace( "%FILEPATH%", dataOnly ? replacePath : origFile );	
											rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace( "%FILEPATH%", dataOnly ? replacePath : origFile );

											// replace template info
											rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace( "%TEMPLATE%", kv.Key);
											rt.EMailSettings.Subject = rt.EMailSettings.Subject.Replace( "%LAYOUT%", kv.Value);
											rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace( "%TEMPLATE%", kv.Key );	
											rt.EMailSettings.TextBody = rt.EMailSettings.TextBody.Replace( "%LAYOUT%", kv.Value );	
											rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace( "%TEMPLATE%", kv.Key );	
											rt.EMailSettings.HtmlBody = rt.EMailSettings.HtmlBody.Replace( "%LAYOUT%", kv.Value );	

											// add attachedd result
											List<string> ats = new List<string>( rt.EMailSettings.Attachments );
											// The output file is always attached. In data-only
											// mode this is the replacement path.
											ats.Add( fin );

                                            int port = 25;
											int.TryParse( Settings.GetValue("smtp-port", "25"), out port );
											string mailFrom = Settings.GetValue("email-address", "");
											// A template sender is used only when CustomFrom is
											// set and the address is valid.
											if( rt.EMailSettings.CustomFrom && EMailHelper.ValidateAddress( rt.EMailSettings.From ) )
												mailFrom = rt.EMailSettings.From;
											try
											{
												rt.EMailSettings.SendSMPTMessage( Settings.GetValue("smtp-server", ""), mailFrom,
													Settings.GetValue("email-user", ""), Decrypt(Settings.GetValue("email-password", "")), 
													port, Settings.GetValue("ssl-encryption", "false") == "true", rt.EMailSettings.To, rt.EMailSettings.Cc, 
													rt.EMailSettings.Bcc, rt.EMailSettings.Subject, rt.EMailSettings.HtmlBody,  
													rt.EMailSettings.TextBody, ats.ToArray());
											}
											catch( Exception exc )
											{
												ers.Add( exc.Message );
											}
										}
										else
										{
											ers.Add( PDFmdx.Resources.to );
										}
									}
									else
									{
										ers.Add( PDFmdx.Resources.to );
									}
								}
								catch( Exception exc )
								{
									ers.Add( exc.Message );
								}
								// Any email error reports all messages together, deletes the
								// output and returns the combined text.
								if( ers.Count > 0 )
								{
									error3 = "";
									foreach( string s in ers )
									{
										error3 += s + " ";
									}
									mx.Close();
									HandleError( file, errFolder, errLog, error3, dataOnly, replacePath, primary, false );
									try
									{
										File.Delete( fin );
									}
									catch
									{
									}
									return error3;
								}
							}

							if( testResult == null )
							{
								// write back values
								try
								{
									// Each text ends with exactly one CRLF, however many line
									// breaks the building steps added.
									fullCsvText = fullCsvText.TrimEnd( new char[]{ '\n', '\r' } ) + "\r\n";
									fixCsvText = fixCsvText.TrimEnd( new char[]{ '\n', '\r' } ) + "\r\n";
									if( rt.SingleCsv )
									{
										// With SingleCsv, CSV rows are appended. XLS rows come
										// from the tab-separated text and are written after the
										// sheet's last data row.
										if( dataMode == "CSV" )
										{
											File.AppendAllText( csvFile, fullCsvText, 
												utf16 ? System.Text.Encoding.Unicode : System.Text.Encoding.UTF8 );
										}
										else
										{
											string[] lines = fixCsvText.Split( new char[]{ '\n', '\r' }, 
												StringSplitOptions.RemoveEmptyEntries );
											if( lines.Length > 0 )
											{
												int r = 0;
												Aspose.Cells.Workbook wb = null;
												Aspose.Cells.Worksheet ws = null;
												if( File.Exists( xlsFile ) )
												{
													wb = new Aspose.Cells.Workbook( xlsFile );
													ws = wb.Worksheets[ 0 ];
													r = ws.Cells.MaxDataRow + 1;
												}
												else
												{
													wb = new Aspose.Cells.Workbook();
													ws = wb.Worksheets[ 0 ];
													ws.Name = "PDFMdx";
												}
												// write the lines
												foreach( string line in lines )
												{
													string[] words = line.Split( new string[]{ "\t" }, StringSplitOptions.None );
													for( int i = 0; i < words.Length; i ++ )
													{
														ws.Cells[ r, i ].Value = words[ i ];
													}
													r ++;
												}
												ws.AutoFitColumns();
												wb.Save( xlsFile );
											}
										}
									}
									else
									{
										if( dataMode == "CSV" )
										{
											// Without SingleCsv, each output has its own file, so
											// CSV text overwrites it and the XLS file is rebuilt
											// from scratch.
											File.WriteAllText( csvFile, fullCsvText, 
												utf16 ? System.Text.Encoding.Unicode : System.Text.Encoding.UTF8 );
										}
										else
										{
											string[] lines = fullCsvText.Split( new char[]{ '\n', '\r' }, 
												StringSplitOptions.RemoveEmptyEntries );
											if( lines.Length > 0 )
											{
												int r = 0;
												// initially delete the old file
												if( File.Exists( xlsFile ) )
												{
													try
													{
														File.Delete( xlsFile );
													}
													catch {}
												}
												Aspose.Cells.Workbook wb = new Aspose.Cells.Workbook();
												Aspose.Cells.Worksheet ws = wb.Worksheets[ 0 ];
												ws.Name = "PDFMdx";

												// write the lines
												foreach( string line in lines )
												{
													// Delimited lines are unwrapped for the sheet. For
													// example, with '"' and ';', "a";"b"; loses its
													// leading '"' and trailing ';' and '"', and
													// splitting on "\";\"" gives a and b.
													string s = line;
													if( s.StartsWith( idxDelim ) )
														s = s.Substring( idxDelim.Length );
													if( s.EndsWith( idxSep ) )
														s = s.Substring( 0, s.Length - idxSep.Length );
													if( s.EndsWith( idxDelim ) )
														s = s.Substring( 0, s.Length - idxDelim.Length );
													string sep = idxDelim + idxSep + idxDelim;
													string[] words = s.Split( new string[]{ sep }, StringSplitOptions.None );
													for( int i = 0; i < words.Length; i ++ )
													{
														ws.Cells[ r, i ].Value = words[ i ];
													}
													r ++;
												}
												ws.AutoFitColumns();
												wb.Save( xlsFile );
											}

										}
									}
								}
								catch( Exception exc )
								{
									mx.Close();

									error3 = PDFmdx.Resources.txt + ": " + exc.Message;
									HandleError( file, errFolder, errLog, error3, dataOnly, replacePath, primary, false );
									try
									{
										File.Delete( fin );
									}
									catch {}
									return error3;
								}
								// XML is written only when both the template and the caller ask.
								// Recursive calls pass false, so a split part never writes its own
								// XML file.
								if( saveXml2 && saveXml )
								{
									try
									{
										xml.Save( xmlFile );
									}
									catch( Exception exc )
									{
										mx.Close();

										error3 = PDFmdx.Resources.xml + ": " + exc.Message;
										HandleError( file, errFolder, errLog, error3, dataOnly, replacePath, primary, false );
										try
										{
											File.Delete( fin );
										}
										catch {}
										return error3;
									}
								}
								if( dataMode == "IDX" )
								{
									try
									{
										// The IDX data file is rewritten with the column names
										// each time, while record lines are appended to the idx
										// file.
										File.WriteAllText( dataFile, out1, System.Text.Encoding.UTF8 );
										File.AppendAllText( idxFile, out2, 
											utf16 ? System.Text.Encoding.Unicode : System.Text.Encoding.UTF8 );
									}
									catch( Exception exc )
									{
										mx.Close();

										error3 = PDFmdx.Resources.txt + ": " + exc.Message;
										HandleError( file, errFolder, errLog, error3, dataOnly, replacePath, primary, false );
										try
										{
											File.Delete( fin );
										}
										catch {}
										return error3;
									}
								}
							}
						}
						mx.Close();

						if( !dataOnly )
						{
							// The input is removed after success only when an error folder is set
							// or in test mode, where it is the temporary copy.
							if( errFolder.Length > 0 || testResult != null )
								File.Delete( file );
						}

						found = true;
						if( testResult != null )
							testResult.Match = true;
						// The first template that completes ends the search; later templates are
						// never tried.
						break;
						}
					}

					// check whether a template matched
					if( !found )
					{
						// When no template completed, the template error is reported with the last
						// detailed error, if any.
						string error2 = PDFmdx.Resources.temp;

						if( error3.Length > 0 )
							error2 += ": " + error3;

						mx.Close();
						HandleError( file, errFolder, errLog, error2, dataOnly, replacePath, primary, false );
						return error2;
					}
				}
			}

			// An empty string means success. It is also returned when the engine is missing or
			// cannot open the file.
			return "";
		}

		/// <summary>
		/// Returns the page splits based on a template
		/// </summary>
		/// <param name="templatesFolder"></param>
		/// <param name="pdfPath"></param>
		/// <param name="stationeries"></param>
		/// <returns></returns>
		public static int[] Split( string templatesFolder, string pdfPath, string[] stationeries )
		{
			// get text engine
			InitEngine();

			// get the text engine
			MDXTextInterface mx = MDXTextEngines.GetEngine( crtEngine );
			// Same setup as GetMatchingTemplate, but it returns the 1-based first page of each
			// part the matching template would produce.
			if( mx == null )
				throw new Exception( "Cannot create the text engine" );

			// open the file for extraction
			if( mx.Open( pdfPath ) )
			{
				// create runner and split info
				PDFmdxRunner runner = new PDFmdxRunner();
				PageSize[] pgs = runner.GetPageSizes( pdfPath );
				// The template map grows across .pmdx files, and the match loop runs after each
				// file, so earlier layouts are tested again. A layout named twice in stationeries
				// makes Dictionary.Add throw.
				Dictionary<KeyValuePair<string, string>, RunnerTemplate> rts = new Dictionary<KeyValuePair<string,string>,RunnerTemplate>();

				// make search in all templates
				foreach( string file in Directory.GetFiles( templatesFolder, "*.pmdx" ) )
				{
					string template = Path.GetFileNameWithoutExtension( file );
					MdxTemplate mdxTemplate = new MdxTemplate();
					mdxTemplate.Load( template, file );
					// for each template check whether the layout was selected
					foreach( MdxLayout ml in mdxTemplate.Layouts )
					{
						// check whether the layout is in the stationries
						foreach( string l in stationeries )
						{
							if( l.ToLower() == ml.Name.ToLower() )
							{
								RunnerTemplate rt = runner.LoadRunnerTemplate( template,
									ml.Name, templatesFolder );
								if( rt != null )
								{
									rts.Add( new KeyValuePair<string, string>( template, ml.Name ), rt );
								}
							}

						}
					}
					// now check the template for match
					foreach( KeyValuePair<string, string> kv in rts.Keys )
					{
						// calc match
						string error2 = "";
						RunnerTemplate rt = rts[ kv ];
						runner.ApplyOffsets( mx, rt, pgs );
						// The first layout that matches and defines at least one boundary returns
						// its parts. One that matches without boundaries lets the search continue.
						string matchFolder = runner.MatchTemplate( mx, pgs, rt, false, true, rt.MinHeight, ref error2, "", -1, kv.Value );
						if( matchFolder.Length > 0 )
						{
							List<Split> splits = new List<Split>();
							Split firstS = new Split( 0, null );
							// Unlike ProcessFile, there is no allowSplit gate; only the template's
							// own split settings decide.
							if( rt.SplitDocument )
							{
								// some automatic splits must be done
								if( rt.SplitPages )
								{
									int splitCount = rt.SplitCount;
									if( splitCount < 1 )
										splitCount = 1;
									// The same boundary rules as in ProcessFile, but only page
									// indices are kept and no merge values are read.
									for( int i = splitCount; i < pgs.Length; i += splitCount )
									{
										splits.Add( new Split( i, null ) );
									}
								}

								// the document should be split based on changes in an area
								if( rt.SplitOnChange && rt.SplitArea.Length > 0 )
								{
									string ccc = "";
									runner.ApplyOffsets( mx, rt, pgs );
									for( int i = 0; i < pgs.Length; i ++ )
									{
										string ccc2 = runner.GetText( mx, rt.SplitArea, pgs[ i ], i, rt );
										if( ccc == "" )
											ccc = ccc2;
										else
										{
											if( ccc2.Length > 0 )
											{
												if( ccc != ccc2 )
												{
													ccc = ccc2;
													bool hasp = false;
													foreach( Split s in splits )
													{
														if( s.Page == i )
														{
															hasp = true;
															break;
														}
													}
													if( !hasp )
													{
														splits.Add( new Split( i, null ) );
													}
												}
											}
										}
									}
								}

								// the document should be split when a condition match
								if( rt.SplitOnCondition )
								{
									for( int i = 0; i < pgs.Length; i ++ )
									{
										if( runner.MatchCondition( rt.AreaList, mx, 
											rt.SplitConditions.Conditions.Length == 0 ? null :
											rt.SplitConditions.Conditions[ 0 ], pgs, rt, true, rt.MinHeight, 0, -1, 
											i, "S", kv.Value ) == "" )
										{
											bool hasp = false;
											foreach( Split s in splits )
											{
												if( s.Page == i )
												{
													hasp = true;
													break;
												}
											}
											if( !hasp )
											{
												splits.Add( new Split( i, null ) );
											}
										}
									}
								}
							}
							if( splits.Count > 0 )
							{
								// sort the split by page number
								splits.Sort();
								// A boundary at page 0 is dropped because the first part always
								// starts at page 1.
								if( splits[ 0 ].Page == 0 )
									splits.RemoveAt( 0 );
								int lastPage = 0;

								List<int> r = new List<int>();
								for( int i = 0; i <= splits.Count; i ++ )
								{
									int cp = 0;
									if( i < splits.Count )
									{
										cp = splits[ i ].Page - 1;
									}
									else
										cp = pgs.Length - 1;

									// Each part contributes its first page. For example, on 5
									// pages with boundaries 2 and 4, the result is {1, 3, 5}.
									r.Add( lastPage + 1 );

									// process the split
									// first element must complete the current task list
									if( i == 0 )
									{
										for( int kk = lastPage + 1; kk <= cp + 1; kk ++ )
											firstS.Pages.Add( kk );
									}
									else
									{
										for( int kk = lastPage + 1; kk <= cp + 1; kk ++ )
											splits[ i - 1 ].Pages.Add( kk );
									}
									lastPage = cp + 1;
								}
								return r.ToArray();
							}
						}
					}
				}
			}
			// default behavior
			return new int[]{ 1 };
		}

		/// <summary>
		/// Contains references to the test engines
		/// </summary>
		private MDXTextEngines textEngines = new MDXTextEngines();

		/// <summary>
		/// Constructor
		/// </summary>
		public PDFmdxHelper()
		{
		}

		/// <summary>
		/// Name of the current engine.
		/// </summary>
		static string crtEngine = "";
	}
}
