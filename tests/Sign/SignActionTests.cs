/*
 * Drives SignAction.Run on generated A4 PDFs and reads the results back with SignTestSupport. The
 * CMS signature must verify against the test's own certificate, and the widget's /Rect and page
 * show where the action placed it. Settings come either from properties or, in batch mode, from an
 * XML action definition. The failure tests check that a certificate missing from the store
 * surfaces as ActionException with the action's message and leaves the input file untouched.
 */
using System;
using System.IO;
using System.Text;
using renteBex.Actions;
using renteBex.Actions.Sign;
using Xunit;

namespace renteBex.Tests.Sign
{
    /// <summary>The Sign action (011) through ApplySignature, with a certificate of the test's own in the store.</summary>
    [Collection(TestCertificate.StoreCollection)]
    public class SignActionTests
    {
        /// <summary>
        /// Millimetres to PDF points: 72 points per inch over 25.4 mm per inch, about 2.835.
        /// </summary>
        const float MmToPoint = 72 / 25.4f;

        public SignActionTests()
        {
            // xUnit builds a new instance for each test, so the log folder is made before every
            // run.
            SignTestSupport.AllowActionLog();
        }

        [Fact]
        public void SignsVisiblyWithImageAtTheRectangleInMm()
        {
            using (var cert = new TestCertificate())
            {
                string dir = TestUtil.NewTempDir();
                string pdf = SignTestSupport.MakePdf(dir, 2);
                var action = new SignAction();
                action.Certificate = cert.Name;
                // Page counts from 1 here: the widget turns up on page index 0.
                action.Page = 1;
                action.Position = new System.Drawing.RectangleF(20, 30, 60, 25);
                action.Image = SignTestSupport.MakeImage(dir);
                action.Mode = "best";
                action.Align = "br";
                action.Reason = "Approved";
                action.Location = "Lisbon";
                action.Visible = true;

                action.Run(pdf, new ActionContext());

                SignTestSupport.AssertSignatureVerifies(pdf, cert.BcCertificate);
                double[] rect;
                int page;
                SignTestSupport.ReadSignatureWidget(pdf, out rect, out page);
                Assert.Equal(0, page);
                // 20/30 mm from the top left of an A4 page (842 pt high), 60 x 25 mm.
                Assert.Equal(20 * MmToPoint, rect[0], 1);
                // PDF y grows upward from the bottom, so the lower edge sits 30 + 25 = 55 mm below
                // the top: 842 − 155.9 ≈ 686.1 pt; the last argument compares to one decimal
                // place.
                Assert.Equal(842 - 55 * MmToPoint, rect[1], 1);
                Assert.Equal(80 * MmToPoint, rect[2], 1);
                Assert.Equal(842 - 30 * MmToPoint, rect[3], 1);
                string text = Encoding.GetEncoding("ISO-8859-1").GetString(File.ReadAllBytes(pdf));
                Assert.Contains("/Reason(Approved)", text);
                Assert.Contains("/Location(Lisbon)", text);
                // An image object in the file shows the image went into the signature's
                // appearance.
                Assert.Contains("/Subtype/Image", text);
            }
        }

        [Fact]
        public void SignsInvisiblyOnTheLastPageFromABatchDefinition()
        {
            using (var cert = new TestCertificate())
            {
                string dir = TestUtil.NewTempDir();
                string pdf = SignTestSupport.MakePdf(dir, 3);
                var action = new SignAction();
                var context = new ActionContext();
                context.IsBatch = true;
                // page 0 is "last page"; visible false gives a signature without appearance.
                context.ActionDefinition = "<action><type>sign</type><page>0</page><certificate>" + cert.Name +
                    "</certificate><x>10</x><y>10</y><w>50</w><h>20</h><visible>False</visible></action>";

                action.Run(pdf, context);

                SignTestSupport.AssertSignatureVerifies(pdf, cert.BcCertificate);
                double[] rect;
                int page;
                SignTestSupport.ReadSignatureWidget(pdf, out rect, out page);
                // With three pages, "last page" resolves to index 2.
                Assert.Equal(2, page);
                // An invisible signature's widget has a zero-size rectangle at the origin.
                Assert.Equal(new double[] { 0, 0, 0, 0 }, rect);
            }
        }

        [Fact]
        public void CertificateNotInTheStoreFailsWithTheActionsError()
        {
            string dir = TestUtil.NewTempDir();
            string pdf = SignTestSupport.MakePdf(dir, 1);
            byte[] before = File.ReadAllBytes(pdf);
            var action = new SignAction();
            // The GUID keeps the name unique, so the store holds no certificate of that name.
            action.Certificate = "No Such Signer " + Guid.NewGuid().ToString("N");

            var ex = Assert.Throws<ActionException>(() => action.Run(pdf, new ActionContext()));

            Assert.Equal("Failed to create PDF.", ex.Message);
            Assert.Equal(before, File.ReadAllBytes(pdf));
        }

        [Fact]
        public void CertificateRemovedFromTheStoreAfterSelectionFailsWithTheActionsError()
        {
            string dir = TestUtil.NewTempDir();
            string pdf = SignTestSupport.MakePdf(dir, 1);
            byte[] before = File.ReadAllBytes(pdf);
            SignAction action;
            using (var cert = new TestCertificate())
            {
                // A fresh control lists the store as it is now.
                action = new SignAction();
                action.Certificate = cert.Name;
                // Reading the name back proves the selection took while the certificate was still
                // in the store; leaving the using block removes it before Run.
                Assert.Equal(cert.Name, action.Certificate);
            }

            var ex = Assert.Throws<ActionException>(() => action.Run(pdf, new ActionContext()));

            Assert.Equal("Failed to create PDF.", ex.Message);
            // Here the wrapped cause must be present as well.
            Assert.NotNull(ex.InnerException);
            Assert.Equal(before, File.ReadAllBytes(pdf));
        }
    }
}
