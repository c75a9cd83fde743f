/*
 * Derives from Cryptographer; its Encrypt throws an Exception for every input and returns nothing.
 */
using System;
using System.Security.Cryptography;

namespace BELTARIA.Agent.Common.Utilities.Security
{
    public class AsymCryptographer : Cryptographer
    {
        public string Encrypt(string clearText)
        {
            throw new Exception("Unsupported yet");
        }
    }
}
