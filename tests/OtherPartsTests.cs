/*
 * Runs two separate programs from the outside. RenameFile is started as an executable in a
 * temporary folder and judged by its exit code and by the files left behind. ALTAVEXEmail is
 * driven through its static fields, which Message fills before each call, so every send, record or
 * log step reads whatever the last Message call left there. EmailAdd.txt is kept beside the
 * library assembly and is reset by each test that reads it, while EmailLog.txt is resolved against
 * the current directory.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using GarvoVik;
using Xunit;
using static Tests.Helpers;

namespace Tests
{
    public class RenameFileTests
    {
        [Fact]
        public void RenameFileMovesTheFileAndNeedsBothArguments()
        {
            string folder = TempFolder();
            // The path is built from Root in Helpers, so a Debug net48 build of RenameFile must
            // already exist there before this test can run.
            string exe = Path.Combine(Root, "RenameFile/bin/Debug/net48/RenameFile.exe");
            File.WriteAllText(Path.Combine(folder, "a.txt"), "data");
            // Exit code 0 with two arguments counts as success; the move is then confirmed by the
            // source being gone and the target holding the same text.
            Assert.Equal(0, Run(exe, "a.txt sub_b.txt", workingDirectory: folder));
            Assert.False(File.Exists(Path.Combine(folder, "a.txt")));
            Assert.Equal("data", File.ReadAllText(Path.Combine(folder, "sub_b.txt")));
            // Called with a single argument, the program has to exit with a nonzero code; only the
            // code is checked, not any file change.
            Assert.NotEqual(0, Run(exe, "sub_b.txt", workingDirectory: folder));
        }
    }

    public class GarvoVikTests
    {
        /// <summary>
        /// CodeBase is a URI, so it is turned into a local path before the folder is taken;
        /// EmailAdd.txt is read and written in that folder.
        /// </summary>
        static readonly string Library = Path.GetDirectoryName(new Uri(typeof(ALTAVEXEmail).Assembly.CodeBase).LocalPath);

        /// <summary>
        /// The fields are static, so their values carry over between tests until the next call to
        /// Message overwrites them.
        /// </summary>
        static void Message(string to, string[] arguments)
        {
            ALTAVEXEmail.toAddress = to;
            ALTAVEXEmail.subject = "Invoice INV-7";
            ALTAVEXEmail.body = "Please find the invoice attached.";
            ALTAVEXEmail.arguments = arguments;
        }

        [Fact]
        public void SendMailSendsTheMessageWithItsAttachmentAndRecordsTheAddress()
        {
            string folder = TempFolder();
            using (System.Diagnostics.Process server = StandIn("smtp_server.py", 587, folder))
            {
                // The server process writes cert.pem into the folder; the callback then passes
                // only a certificate with that same thumbprint, so the TLS connection to the local
                // server can be made.
                string thumbprint = new X509Certificate2(Path.Combine(folder, "cert.pem")).Thumbprint;
                ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) => new X509Certificate2(certificate).Thumbprint == thumbprint;
                // EmailAdd.txt is emptied first so that, afterwards, it holds only this send's
                // recipient.
                File.WriteAllText(Path.Combine(Library, "EmailAdd.txt"), "");
                ALTAVEXEmail.attachmentFilePath = Path.Combine(folder, "INV-7.txt");
                File.WriteAllText(ALTAVEXEmail.attachmentFilePath, "invoice body");
                Message("buyer@example.com", new string[0]);
                try
                {
                    ALTAVEXEmail.SendMail("accounts@example.com", "secret");
                }
                finally
                {
                    // Killing the server in finally ends the process even when SendMail throws;
                    // the saved message is read only after that.
                    server.Kill();
                }
                // The message the server saved is read from 0001.eml in the folder.
                string mail = File.ReadAllText(Path.Combine(folder, "0001.eml"));
                Assert.Contains("To: buyer@example.com", mail);
                Assert.Contains("From: accounts@example.com", mail);
                Assert.Contains("Subject: Invoice INV-7", mail);
                Assert.Contains("Please find the invoice attached.", mail);
                // The assertion requires that no "Please do not reply" text appears next to the
                // given body.
                Assert.DoesNotContain("Please do not reply", mail);
                Assert.Contains("filename=INV-7.txt", mail);
                // The attachment is checked by the Base64 form of the ASCII bytes of "invoice
                // body", not by its plain text.
                Assert.Contains(Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("invoice body")), mail);
                Assert.Equal(new[] { "buyer@example.com" }, File.ReadAllLines(Path.Combine(Library, "EmailAdd.txt")));
            }
        }

        [Fact]
        public void AnAddressAlreadyInEmailAddIsNotAddedAgain()
        {
            string file = Path.Combine(Library, "EmailAdd.txt");
            File.WriteAllText(file, "old@example.com" + Environment.NewLine);
            Message("old@example.com", null);
            ALTAVEXEmail.AddEmailAddress();
            Message("new@example.com", null);
            ALTAVEXEmail.AddEmailAddress();
            ALTAVEXEmail.AddEmailAddress();
            Assert.Equal(new[] { "old@example.com", "new@example.com" }, File.ReadAllLines(file));
        }

        [Fact]
        public void LogEmailWritesOnlyToAnExistingLogAndTakesFortyOneCharactersOfTheSixthArgument()
        {
            string folder = TempFolder();
            // LogEmail uses the relative name EmailLog.txt, so the current directory is moved to a
            // fresh folder first.
            Directory.SetCurrentDirectory(folder);
            Message("a@example.com", new[] { "1", "2", "3", "4", "5", "short" });
            ALTAVEXEmail.LogEmail();
            // With no log file present, the first LogEmail call creates nothing.
            Assert.False(File.Exists("EmailLog.txt"));
            File.WriteAllText("EmailLog.txt", "");
            ALTAVEXEmail.LogEmail();
            Message("b@example.com", new[] { "1", "2", "3", "4", "5", new string('x', 50) });
            ALTAVEXEmail.LogEmail();
            string[] log = File.ReadAllLines("EmailLog.txt");
            // A sixth argument of "short" leaves "-" at the end of the line, while 50 x characters
            // are cut to 41; only the line endings are compared.
            Assert.EndsWith("|a@example.com|-", log[0]);
            Assert.EndsWith("|b@example.com|" + new string('x', 41), log[1]);
        }

        [Fact]
        public void CheckForInternetConnectionIsFalseWhenTheTestPageDoesNotAnswer()
        {
            // No network is reached from this machine.
            Assert.False(ALTAVEXEmail.CheckForInternetConnection());
        }
    }
}
