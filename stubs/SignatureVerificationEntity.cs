// Stand-in for the maker's library UpdaterServiceUtility.Models: the program whose file
// signature is checked.
namespace UpdaterServiceUtility.Models
{
    public enum SignatureVerificationEntity
    {
        Receiver
    }
}
