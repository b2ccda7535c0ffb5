// Part of the browser engine stand-in (see WebBrowser.cs): an in-memory HTML document, its
// elements and text, and a small HTML parser and serializer. Members that nothing reaches throw.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public abstract class Node : INode
    {
        internal Node parent;
        internal readonly List<Node> children = new List<Node>();
        internal Document owner;

        protected static Exception No() { return new NotSupportedException(); }

        public INode Parent { get { return parent; } }
        public IDocument Owner { get { return owner; } }
        public INode FirstChild { get { return children.Count > 0 ? children[0] : null; } }
        public INode LastChild { get { return children.Count > 0 ? children[children.Count - 1] : null; } }
        public INode Next { get { return Sibling(1); } }
        public INode Previous { get { return Sibling(-1); } }
        public abstract NodeType Type { get; }
        public virtual string LocalName { get { return null; } }
        public virtual string Value { get { return null; } set { throw No(); } }

        private INode Sibling(int step)
        {
            if (parent == null) return null;
            int i = parent.children.IndexOf(this) + step;
            return i >= 0 && i < parent.children.Count ? parent.children[i] : null;
        }

        internal Node Add(Node child)
        {
            if (child.parent != null) child.parent.children.Remove(child);
            child.parent = this;
            children.Add(child);
            return child;
        }

        public INode AppendChild(INode child) { return Add((Node)child); }
        public INode RemoveChild(INode child)
        {
            children.Remove((Node)child);
            ((Node)child).parent = null;
            return child;
        }
        public INode InsertBefore(INode child, INode refChild)
        {
            Node node = (Node)child;
            if (node.parent != null) node.parent.children.Remove(node);
            node.parent = this;
            int i = refChild == null ? -1 : children.IndexOf((Node)refChild);
            children.Insert(i < 0 ? children.Count : i, node);
            return child;
        }
        public INode ReplaceChild(INode child, INode oldChild)
        {
            InsertBefore(child, oldChild);
            return RemoveChild(oldChild);
        }

        /// <summary>
        /// Raises the click of a script's "onclick" (or "click") on this node.
        /// </summary>
        public void FireEvent(string name)
        {
            string e = name.ToLowerInvariant();
            if (e.StartsWith("on")) e = e.Substring(2);
            NodeEventHandler handler = e == "click" ? Click : e == "dblclick" ? DoubleClick : null;
            if (handler != null) handler(this, new NodeEventArgs(this));
        }

        public void AttachEventHandler(string name, EventHandler handler) { throw No(); }
        public void DetachEventHandler(string name, EventHandler handler) { throw No(); }
        public void AttachEventHandler(string name, Delegate handler) { throw No(); }
        public void DetachEventHandler(string name, Delegate handler) { throw No(); }
        public IAttributeCollection Attributes { get { throw No(); } }
        public INodeList ChildNodes { get { throw No(); } }
        public IntPtr AccessibleObject { get { return IntPtr.Zero; } }

        public event NodeEventHandler Click, DoubleClick, KeyDown, KeyPress, KeyUp, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseOver, MouseUp, OnFocus, OnBlur;

        internal Element Find(Predicate<Element> match)
        {
            foreach (Node child in children)
            {
                Element e = child as Element;
                if (e != null && match(e)) return e;
                Element found = child.Find(match);
                if (found != null) return found;
            }
            return null;
        }

        internal void WriteChildren(StringBuilder sb)
        {
            foreach (Node child in children) child.Write(sb);
        }

        internal abstract void Write(StringBuilder sb);
        internal abstract void WriteText(StringBuilder sb);
    }

    public class Text : Node
    {
        // Kept as it stands in the HTML, with its character references.
        internal string html;

        public Text(Document owner, string html) { this.owner = owner; this.html = html; }
        public override NodeType Type { get { return NodeType.Text; } }
        public override string Value { get { return WebUtility.HtmlDecode(html); } set { html = WebUtility.HtmlEncode(value); } }
        internal override void Write(StringBuilder sb) { sb.Append(html); }
        internal override void WriteText(StringBuilder sb) { sb.Append(WebUtility.HtmlDecode(html)); }
    }

    public class Element : Node, IElement
    {
        static readonly string[] Void = { "area", "base", "basefont", "br", "col", "frame", "hr", "img", "input", "isindex", "link", "meta", "param" };
        internal readonly string tag;
        internal readonly List<KeyValuePair<string, string>> attributes = new List<KeyValuePair<string, string>>();

        public Element(Document owner, string tag) { this.owner = owner; this.tag = tag.ToLowerInvariant(); }

        internal bool IsVoid { get { return Array.IndexOf(Void, tag) >= 0; } }
        public override NodeType Type { get { return NodeType.Element; } }
        public override string LocalName { get { return tag; } }
        public string TagName { get { return tag.ToUpperInvariant(); } }

        public IElement AppendChild(IElement child) { return (IElement)Add((Node)child); }

        public string GetAttribute(string name)
        {
            foreach (KeyValuePair<string, string> a in attributes)
                if (string.Equals(a.Key, name, StringComparison.OrdinalIgnoreCase)) return a.Value;
            return "";
        }
        public bool HasAttribute(string name)
        {
            foreach (KeyValuePair<string, string> a in attributes)
                if (string.Equals(a.Key, name, StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }
        public void SetAttribute(string name, string value)
        {
            for (int i = 0; i < attributes.Count; i++)
            {
                if (string.Equals(attributes[i].Key, name, StringComparison.OrdinalIgnoreCase))
                {
                    attributes[i] = new KeyValuePair<string, string>(attributes[i].Key, value);
                    return;
                }
            }
            attributes.Add(new KeyValuePair<string, string>(name, value));
        }

        public string InnerHTML
        {
            get { StringBuilder sb = new StringBuilder(); WriteChildren(sb); return sb.ToString(); }
            set
            {
                foreach (Node child in children) child.parent = null;
                children.Clear();
                Html.Parse(owner, this, value ?? "");
            }
        }
        public string OuterHTML
        {
            get { StringBuilder sb = new StringBuilder(); Write(sb); return sb.ToString(); }
            set { throw No(); }
        }
        public string InnerText
        {
            get { StringBuilder sb = new StringBuilder(); foreach (Node child in children) child.WriteText(sb); return sb.ToString(); }
            set { InnerHTML = WebUtility.HtmlEncode(value ?? ""); }
        }
        public string OuterText { get { return InnerText; } set { throw No(); } }

        internal override void Write(StringBuilder sb)
        {
            sb.Append('<').Append(tag);
            foreach (KeyValuePair<string, string> a in attributes)
                sb.Append(' ').Append(a.Key).Append("=\"").Append((a.Value ?? "").Replace("&", "&amp;").Replace("\"", "&quot;")).Append('"');
            sb.Append('>');
            if (IsVoid) return;
            WriteChildren(sb);
            sb.Append("</").Append(tag).Append('>');
        }
        internal override void WriteText(StringBuilder sb)
        {
            if (tag == "br") sb.Append("\r\n");
            foreach (Node child in children) child.WriteText(sb);
        }

        public void Blur() { }
        public void Focus() { }
        public void ScrollIntoView(bool alignWithTop) { }
        public IElementCollection GetElementsByTagName(string name) { throw No(); }
        public IElementCollection All { get { throw No(); } }
        public IElementCollection Children { get { throw No(); } }
        public int ClientWidth { get { return 0; } }
        public int ClientHeight { get { return 0; } }
        public int ScrollHeight { get { return 0; } }
        public int ScrollWidth { get { return 0; } }
        public int ScrollLeft { get { return 0; } set { } }
        public int ScrollTop { get { return 0; } set { } }
        public int OffsetHeight { get { return 0; } }
        public int OffsetWidth { get { return 0; } }
        public int OffsetLeft { get { return 0; } }
        public int OffsetTop { get { return 0; } }
        public IElement OffsetParent { get { return null; } }
        public string Style { get { return GetAttribute("style"); } set { SetAttribute("style", value); } }
        public int TabIndex { get { throw No(); } set { throw No(); } }
        public bool Disabled { get { return HasAttribute("disabled"); } set { throw No(); } }
        public Stream ContentStream { get { throw No(); } }
    }

    public class Document : Node, IDocument
    {
        private readonly string url;
        private readonly Element html;

        public Document(string url, string source)
        {
            this.url = url;
            owner = this;
            Element root = new Element(this, "div");
            Html.Parse(this, root, source);
            html = root.Find(e => e.tag == "html");
            if (html == null)
            {
                html = new Element(this, "html");
                while (root.children.Count > 0) html.Add(root.children[0]);
            }
            Add(html);
            if (html.Find(e => e.tag == "body") == null)
            {
                Element body = new Element(this, "body");
                foreach (Node child in html.children.ToArray())
                {
                    Element e = child as Element;
                    if (e == null || e.tag != "head") body.Add(child);
                }
                html.Add(body);
            }
        }

        public override NodeType Type { get { return NodeType.Document; } }
        public string Url { get { return url; } }
        public IElement DocumentElement { get { return html; } }
        public IElement Body { get { return html.Find(e => e.tag == "body"); } }
        public IElement CreateElement(string tagName) { return new Element(this, tagName); }
        public IElement GetElementById(string id) { return Find(e => e.GetAttribute("id") == id && id != ""); }
        public string Charset { get { return "utf-8"; } set { } }
        public string Title
        {
            get { Element t = html.Find(e => e.tag == "title"); return t == null ? "" : t.InnerText; }
            set { throw No(); }
        }
        internal override void Write(StringBuilder sb) { WriteChildren(sb); }
        internal override void WriteText(StringBuilder sb) { foreach (Node child in children) child.WriteText(sb); }

        public IAttribute CreateAttribute(string name) { throw No(); }
        public IElement GetElement(int x, int y) { throw No(); }
        public IElementCollection GetElementsByTagName(string name) { throw No(); }
        public void Write(string text) { throw No(); }
        public string InvokeScript(string script) { throw No(); }
        public IElement Active { get { throw No(); } }
        public string ActiveLinkColor { get { throw No(); } set { throw No(); } }
        public IElementCollection Anchors { get { throw No(); } }
        public IElementCollection Applets { get { throw No(); } }
        public string Background { get { throw No(); } set { throw No(); } }
        public string BackColor { get { throw No(); } set { throw No(); } }
        public string Cookie { get { throw No(); } set { throw No(); } }
        public IDocumentType DocType { get { return null; } }
        public string Domain { get { return new Uri(url).Host; } }
        public string ForeColor { get { throw No(); } set { throw No(); } }
        public IElementCollection Forms { get { throw No(); } }
        public IElementCollection Images { get { throw No(); } }
        public IDOMImplementation Implementation { get { throw No(); } }
        public string LinkColor { get { throw No(); } set { throw No(); } }
        public IElementCollection Links { get { throw No(); } }
        public IStylesheetList Stylesheets { get { throw No(); } }
        public string VisitedLinkColor { get { throw No(); } set { throw No(); } }
        public IWindow Window { get { throw No(); } }
        public event EventHandler LoadStopped;
    }

    /// <summary>
    /// Parses HTML as browsers take it: unclosed elements end with their parent, void elements
    /// have no content, an end tag closes up to its open element and a stray one is dropped.
    /// </summary>
    internal static class Html
    {
        public static void Parse(Document owner, Element into, string source)
        {
            Stack<Element> open = new Stack<Element>();
            open.Push(into);
            int i = 0;
            while (i < source.Length)
            {
                int lt = source.IndexOf('<', i);
                if (lt < 0) lt = source.Length;
                if (lt > i) open.Peek().Add(new Text(owner, source.Substring(i, lt - i)));
                if (lt >= source.Length) break;

                if (string.CompareOrdinal(source, lt, "<!--", 0, 4) == 0)
                {
                    int end = source.IndexOf("-->", lt + 4);
                    i = end < 0 ? source.Length : end + 3;
                }
                else if (lt + 1 < source.Length && (source[lt + 1] == '!' || source[lt + 1] == '?'))
                {
                    int end = source.IndexOf('>', lt);
                    i = end < 0 ? source.Length : end + 1;
                }
                else if (lt + 1 < source.Length && source[lt + 1] == '/')
                {
                    int end = source.IndexOf('>', lt);
                    if (end < 0) end = source.Length;
                    string name = source.Substring(lt + 2, end - lt - 2).Trim().ToLowerInvariant();
                    if (Contains(open, name))
                    {
                        while (open.Peek().tag != name) open.Pop();
                        open.Pop();
                    }
                    i = Math.Min(end + 1, source.Length);
                }
                else if (lt + 1 < source.Length && char.IsLetter(source[lt + 1]))
                {
                    i = StartTag(owner, source, lt, open);
                }
                else
                {
                    open.Peek().Add(new Text(owner, "<"));
                    i = lt + 1;
                }
            }
        }

        static bool Contains(Stack<Element> open, string name)
        {
            int depth = 0;
            foreach (Element e in open)
            {
                if (depth++ == open.Count - 1) return false; // the element parsed into stays open
                if (e.tag == name) return true;
            }
            return false;
        }

        static int StartTag(Document owner, string s, int lt, Stack<Element> open)
        {
            int i = lt + 1;
            int start = i;
            while (i < s.Length && !char.IsWhiteSpace(s[i]) && s[i] != '>' && s[i] != '/') i++;
            Element element = new Element(owner, s.Substring(start, i - start));
            while (i < s.Length && s[i] != '>')
            {
                if (char.IsWhiteSpace(s[i]) || s[i] == '/') { i++; continue; }
                start = i;
                while (i < s.Length && !char.IsWhiteSpace(s[i]) && s[i] != '=' && s[i] != '>') i++;
                string name = s.Substring(start, i - start);
                string value = "";
                while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                if (i < s.Length && s[i] == '=')
                {
                    i++;
                    while (i < s.Length && char.IsWhiteSpace(s[i])) i++;
                    if (i < s.Length && (s[i] == '"' || s[i] == '\''))
                    {
                        char quote = s[i];
                        int end = s.IndexOf(quote, i + 1);
                        if (end < 0) end = s.Length;
                        value = s.Substring(i + 1, end - i - 1);
                        i = Math.Min(end + 1, s.Length);
                    }
                    else
                    {
                        start = i;
                        while (i < s.Length && !char.IsWhiteSpace(s[i]) && s[i] != '>') i++;
                        value = s.Substring(start, i - start);
                    }
                }
                element.attributes.Add(new KeyValuePair<string, string>(name.ToLowerInvariant(), WebUtility.HtmlDecode(value)));
            }
            open.Peek().Add(element);
            i = Math.Min(i + 1, s.Length);
            if (element.IsVoid) return i;
            if (element.tag == "script" || element.tag == "style")
            {
                int end = s.IndexOf("</" + element.tag, i, StringComparison.OrdinalIgnoreCase);
                if (end < 0) end = s.Length;
                if (end > i) element.Add(new Text(owner, s.Substring(i, end - i)));
                int close = s.IndexOf('>', end);
                return close < 0 ? s.Length : close + 1;
            }
            open.Push(element);
            return i;
        }
    }
}
