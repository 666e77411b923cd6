using System;

namespace BRANODEX.Utils
{
    /// <summary>
    /// Type of encryption that will be used during Encrypted Saving
    /// </summary>
    public enum ES2Encryption
    {
        /// <summary>
        /// Symmetric crypto data encription and decription
        /// </summary>
        AES,
        /// <summary>
        /// Obfuscate file data by simple data array manipulation
        /// </summary>
        Obfuscate,
    }

}  // namespace BRANODEX.Utils
