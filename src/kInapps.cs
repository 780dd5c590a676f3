/*
 * Holds a public key constant for in-app purchase code.
 */
using UnityEngine.Purchasing;
using System.Security.Cryptography;

public class kInapps
{
    public const string kPublicKey = "";

}
