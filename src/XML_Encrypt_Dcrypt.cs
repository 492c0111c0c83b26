using System;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;

public class XML_Encrypt_Dcrypt {

    public string myKey = string.Empty;
    public string FilePath = string.Empty;
    public string RootNode = string.Empty;

    private void Encrypt(XmlDocument Doc, string ElementName, SymmetricAlgorithm Key)
    {
        ////////////////////////////////////////////////
        // Find the specified element in the XmlDocument
        // object and create a new XmlElemnt object.
        ////////////////////////////////////////////////

        XmlElement elementToEncrypt = Doc.GetElementsByTagName(ElementName)[0] as XmlElement;

        //////////////////////////////////////////////////
        // Create a new instance of the EncryptedXml class 
        // and use it to encrypt the XmlElement with the 
        // symmetric key.
        //////////////////////////////////////////////////
        
        EncryptedXml eXml = new EncryptedXml();

        // Passing false encrypts the whole element, tag included, not just its content. This
        // matches ReplaceElement(..., false) below.
        byte[] encryptedElement = eXml.EncryptData(elementToEncrypt, Key, false);


        ////////////////////////////////////////////////
        // Construct an EncryptedData object and populate
        // it with the desired encryption information.
        ////////////////////////////////////////////////

        EncryptedData edElement = new EncryptedData(); 
        // XmlEncElementUrl records that the cipher replaces a whole element, which is what
        // Decrypt's ReplaceData restores.
        edElement.Type = EncryptedXml.XmlEncElementUrl; 

        // Create an EncryptionMethod element so that the 
        // receiver knows which algorithm to use for decryption.
        // Determine what kind of algorithm is being used and
        // supply the appropriate URL to the EncryptionMethod element.

        string encryptionMethod = null;

        if (Key is TripleDES) 
        {
            encryptionMethod = EncryptedXml.XmlEncTripleDESUrl;
        }
        else if (Key is DES) 
        {
            encryptionMethod = EncryptedXml.XmlEncDESUrl;
        }

        // A RijndaelManaged key set from 16 UTF-16 characters has KeySize 256, so this branch
        // yields the AES256 URL.
        if (Key is Rijndael) 
        {
            switch (Key.KeySize)
            {
                case 128: 
                    encryptionMethod = EncryptedXml.XmlEncAES128Url; 
                    break;
                case 192: 
                    encryptionMethod = EncryptedXml.XmlEncAES192Url; 
                    break;
                case 256: 
                    encryptionMethod = EncryptedXml.XmlEncAES256Url; 
                    break;
            }
        }
        edElement.EncryptionMethod = new EncryptionMethod(encryptionMethod);

        // Add the encrypted element data to the 
        // EncryptedData object.
        edElement.CipherData.CipherValue = encryptedElement;

        //////////////////////////////////////////////////
        // Replace the element from the original XmlDocument
        // object with the EncryptedData element.
        //////////////////////////////////////////////////

        EncryptedXml.ReplaceElement(elementToEncrypt, edElement, false);
    }

    /// <summary>
    /// Only the first EncryptedData element in the document is decrypted; any others stay
    /// encrypted.
    /// </summary>
    private static void Decrypt(XmlDocument Doc, SymmetricAlgorithm Alg)
    {
        ////////////////////////////////////////////////
        // Find the EncryptedData element in the XmlDocument.
        ////////////////////////////////////////////////

        XmlElement encryptedElement = Doc.GetElementsByTagName("EncryptedData")[0] as XmlElement;

        ////////////////////////////////////////////////
        // Create an EncryptedData object and populate it.
        ////////////////////////////////////////////////

        EncryptedData edElement = new EncryptedData();
        edElement.LoadXml(encryptedElement);

        ////////////////////////////////////////////////
        // Create a new EncryptedXml object.
        ////////////////////////////////////////////////

        EncryptedXml exml = new EncryptedXml();


        // Decrypt the element using the symmetric key.
        byte[] rgbOutput = exml.DecryptData(edElement, Alg);

        // Replace the encryptedData element with the plaintext XML element.
        exml.ReplaceData(encryptedElement, rgbOutput);
    }

    public void fileEncryption(string presentuser)
    {
        //create symmetric alg 
        RijndaelManaged r = new RijndaelManaged();

        // The key must be exactly 16 characters. Encoding.Unicode uses 2 bytes per character, so
        // 16 characters give a 32-byte (256-bit) Rijndael key.
        if (myKey.Length != 16)
        {
            UnityEngine.Debug.Log("Wrong Key Style!!!");
            return;
        }
        //set encryption key (to password) 
        byte[] bkey = Encoding.Unicode.GetBytes(myKey);
        r.Key = bkey;
        
        XmlDocument doc = new XmlDocument();
        // Keeps whitespace nodes so the markup around the encrypted element round-trips unchanged.
        doc.PreserveWhitespace = true;

        Encrypt(doc, RootNode, r);   //預設檔名都和 Root 一樣 同時是要加密的節點

        // Clear the  instance 
        if (r != null)
        {
            r.Clear();
        }
    }

    public void fileDcryption(string presentuser)
    {
        //create symmetric alg 
        RijndaelManaged r = new RijndaelManaged();

        if (myKey.Length != 16)
        {
            UnityEngine.Debug.Log("Wrong Key Style!!!");
            return;
        }
        //set encryption key (to password) 
        byte[] bkey = Encoding.Unicode.GetBytes(myKey);
        r.Key = bkey;

        XmlDocument doc = new XmlDocument();
        doc.PreserveWhitespace = true;


        Decrypt(doc, r);

        // Clear the RijndaelManaged instance.
        if (r != null)
        {
            r.Clear();
        }
    }

    /// <summary>
    /// Returns null only when the key length is wrong. A load or decrypt failure is logged and the
    /// document is still returned, possibly empty or still encrypted, so callers cannot rely on a
    /// non-null result.
    /// </summary>
    public static XmlDocument XmlFileDcryption(string _FilePath, string _Key)
    {
        //create symmetric alg 
        RijndaelManaged r = new RijndaelManaged();

        if (_Key.Length != 16)
        {
            UnityEngine.Debug.Log("Wrong Key Style!!!");
            return null;
        }
        //set encryption key (to password) 
        byte[] bkey = Encoding.Unicode.GetBytes(_Key);
        r.Key = bkey;

        //parse doc 
        XmlDocument doc = new XmlDocument();
        doc.PreserveWhitespace = true;

        // The exception is swallowed here, so Decrypt still runs on an unloaded document and its
        // failure is caught below.
        try
        {
            doc.Load(_FilePath);
        }
        catch (Exception)
        {
            UnityEngine.Debug.Log("Fail Load Xml File!!!!");
        }

        try
        {
            Decrypt(doc, r);
        }
        catch (Exception)
        {
            UnityEngine.Debug.Log("Fail Decrypt Xml File!!!!");
        }

        // Clear the RijndaelManaged instance.
        if (r != null)
        {
            r.Clear();
        }

        return doc;
    }
}
