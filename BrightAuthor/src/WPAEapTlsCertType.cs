namespace BrightAuthor
{
    /// <summary>
    /// The form of the client certificate for EAP-TLS: one PKCS#12 file, or PEM/DER certificate
    /// and key files.
    /// </summary>
    public enum WPAEapTlsCertType
    {
        WPAEapTlsPKCS,
        WPAEapTlsPEMorDER
    }
}
