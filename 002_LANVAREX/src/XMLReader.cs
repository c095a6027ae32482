/*
 * Loads XML text assets through ResourceManager into XmlDocument objects, selects rows by XPath
 * and reads child text, with "0" as the fallback. SaveXML writes a document to a file as UTF-8.
 */
using System.Xml;
using System.IO;
using System;
using System.Text;
using UnityEngine;

public class XMLReader : MonoBehaviour {
    //Load xml file into XmlDocument
    public static XmlDocument LoadXML(string filePath) {
        TextAsset xmlAsset = UnitySingleton<ResourceManager>.instance.LoadPrefabSpecial<TextAsset>(filePath) as TextAsset;

        MemoryStream stream = new MemoryStream(xmlAsset.bytes);
        XmlReader xmlStreamReader = XmlReader.Create(stream);

        XmlDocument doc = new XmlDocument();

        // A parse failure is only logged, so the caller gets the XmlDocument back instead of an
        // exception.
        try { doc.Load(xmlStreamReader); } 
        catch(Exception ex) {
            Debug.Log(string.Format("Error loading {0}:\n{1}", xmlAsset.name, ex));
        }

        return doc;
    }

    public static void SaveXML(string filepath, XmlDocument xmlDoc) {
        // Passing false overwrites any existing file; the using block closes the writer after
        // saving.
        using(TextWriter txtWriter = new StreamWriter(filepath, false, Encoding.UTF8)) {
            xmlDoc.Save(txtWriter);
        }
    }

    //tag 이름으로된 리스트 찾기
    public static XmlNodeList LoadXMLSelectNode(string filePath, string node = "rows/row") {
        XmlDocument xmldoc = LoadXML(filePath);

        if(xmldoc == null)
            return null;

        // The default XPath "rows/row" selects every row element under a top-level rows element.
        return xmldoc.SelectNodes(node);
    }

    //해당문자 찾기
    public static string InnerText(XmlNode node, string key) {
        XmlNode dataNode = node.SelectSingleNode(key);
        // Gives "0" instead of null when the node is missing or when UtilManager.StringNullCheck
        // flags its text.
        if(dataNode == null || UtilManager.StringNullCheck(dataNode.InnerText)) { return "0"; }

        return dataNode.InnerText;
    }
}
