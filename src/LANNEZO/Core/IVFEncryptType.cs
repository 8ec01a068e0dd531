namespace LANNEZO.Core
{
    /// <summary>
    /// Decrypt must reverse Encrypt, so that a round trip returns the input.
    /// </summary>
    public interface IVFEncryptType
    {
        /// <summary>暗号化を行ないます</summary>
        /// <param name="target">暗号化したい文字列</param>
        /// <returns>暗号化した文字列</returns>
        string Encrypt(string target);

        /// <summary>暗号化された文字列を復号化します。</summary>
        /// <param name="target">復号化したい文字列</param>
        /// <returns>復号化された文字列</returns>
        string Decrypt(string target);
    }
}
