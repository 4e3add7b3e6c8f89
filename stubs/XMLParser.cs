// Stand-in for the XMLParser/XMLNode/XMLNodeList helper scripts (outside code, not in this project): reads XML with System.Xml into path-addressable nodes.
using System.Collections;
using System.Xml;

public class XMLParser
{
    // The result maps the root element's tag to a list holding that element.
    public XMLNode Parse(string content)
    {
        XmlDocument doc = new XmlDocument();
        doc.LoadXml(content.TrimStart('\uFEFF'));
        XMLNode top = new XMLNode();
        AddElement(top, doc.DocumentElement);
        return top;
    }

    // Each element becomes an XMLNode holding "@attr" -> value and tag -> XMLNodeList of children.
    static void AddElement(XMLNode parent, XmlElement e)
    {
        XMLNodeList list = parent[e.Name] as XMLNodeList;
        if (list == null) parent[e.Name] = list = new XMLNodeList();
        XMLNode node = new XMLNode();
        list.Add(node);
        foreach (XmlAttribute a in e.Attributes) node["@" + a.Name] = a.Value;
        foreach (XmlNode c in e.ChildNodes)
            if (c is XmlElement ce) AddElement(node, ce);
    }
}

public class XMLNode : Hashtable
{
    public XMLNodeList GetNodeList(string path) { return Walk(path) as XMLNodeList; }
    public string GetValue(string path) { return Walk(path) as string; }

    // Steps through "a>0>b>@c": a number indexes a list, a name looks up a node; null when absent.
    object Walk(string path)
    {
        object cur = this;
        foreach (string part in path.Split('>'))
        {
            int i;
            if (cur is XMLNode n) cur = n[part];
            else if (cur is XMLNodeList l && int.TryParse(part, out i) && i >= 0 && i < l.Count) cur = l[i];
            else return null;
        }
        return cur;
    }
}

public class XMLNodeList : CollectionBase
{
    public XMLNode this[int index] { get { return (XMLNode)List[index]; } }
    public void Add(XMLNode node) { List.Add(node); }
}
