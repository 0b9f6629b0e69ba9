using System;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using GarvoVik;

// Sends ATTACHMENT to each recipient through ALTAVEXEmail.
// Usage: Example USER PASSWORD ATTACHMENT TO [TO ...]
// GARVOVIK_TRUST_CERT, when set, names one more server certificate (a PEM file) to trust.
class Example
{
    static void Main(string[] args)
    {
        string trusted = Environment.GetEnvironmentVariable("GARVOVIK_TRUST_CERT");
        if (!string.IsNullOrEmpty(trusted))
        {
            string thumbprint = new X509Certificate2(trusted).Thumbprint;
            ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, errors) =>
                errors == System.Net.Security.SslPolicyErrors.None || new X509Certificate2(certificate).Thumbprint == thumbprint;
        }

        for (int i = 3; i < args.Length; i++)
        {
            ALTAVEXEmail.toAddress = args[i];
            ALTAVEXEmail.subject = "Invoice";
            ALTAVEXEmail.body = "Please find the invoice attached.";
            ALTAVEXEmail.attachmentFilePath = args[2];
            ALTAVEXEmail.arguments = args;
            ALTAVEXEmail.SendMail(args[0], args[1]);
            Console.WriteLine("Sent to " + args[i]);
        }
    }
}
