// Stand-in for the maker's library Dazzle.BaseClassLibrary.Shims: checks that a file carries an
// Authenticode signature whose certificate chain verifies and whose subject is Obrotro.
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using UpdaterServiceUtility.Models;

namespace Dazzle.BaseClassLibrary.Shims
{
    public class FileSignatureVerifier
    {
        private const string ObrotroSubjectName = "Obrotro";

        private readonly string filePath;

        private FileSignatureVerifier(string filePath)
        {
            this.filePath = filePath;
        }

        public static FileSignatureVerifier GetFileSignatureVerifier(string filePath, SignatureVerificationEntity entity)
        {
            return new FileSignatureVerifier(filePath);
        }

        public bool IsObrotroSigned()
        {
            X509Certificate2 signer;
            try
            {
                signer = new X509Certificate2(X509Certificate.CreateFromSignedFile(filePath));
            }
            catch (CryptographicException)
            {
                // The file carries no Authenticode signature.
                return false;
            }

            using (var chain = new X509Chain())
            {
                return chain.Build(signer) && signer.GetNameInfo(X509NameType.SimpleName, false) == ObrotroSubjectName;
            }
        }
    }
}
