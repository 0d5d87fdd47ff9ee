/*
 * Reads an XML TextAsset from Resources and turns each child of the root into a dictionary of
 * attribute name to value, in document order.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
/// <summary>
/// 读Resources中的XML配置表：根节点下每个子节点为一行，属性为列
/// </summary>
public class HRXmlTable {
	public static List<Dictionary<string, string>> LoadRows(string path){
		List<Dictionary<string, string>> ret = new List<Dictionary<string, string>>();
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(((TextAsset)Resources.Load(path)).text);
		foreach(XmlNode node in doc.DocumentElement.ChildNodes){
			// Comment or text nodes have null Attributes and are skipped; an element without
			// attributes still gives an empty row.
			if(node.Attributes == null){
				continue;
			}
			Dictionary<string, string> row = new Dictionary<string, string>();
			foreach(XmlAttribute attribute in node.Attributes){
				row[attribute.Name] = attribute.Value;
			}
			ret.Add(row);
		}
		return ret;
	}
}
