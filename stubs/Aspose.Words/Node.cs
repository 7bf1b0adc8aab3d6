// Stand-in for the node model of Aspose.Words: Node, CompositeNode, NodeCollection, NodeType and Range.
// Every node wraps an element of the document tree of DocumentFormat.OpenXml (WordprocessingML),
// so reading, adding, cloning and removing nodes is done on the .docx itself.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Aspose.Words.Drawing;
using Aspose.Words.Tables;
using DocumentFormat.OpenXml;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Aspose.Words
{
    /// <summary>
    /// Kinds of node that can be searched for.
    /// </summary>
    public enum NodeType
    {
        Table,
        Run,
        Shape,
    }

    /// <summary>
    /// A node of the document; wraps one OpenXml element.
    /// </summary>
    public abstract class Node
    {
        internal Node(DocumentBase doc, OpenXmlElement element)
        {
            Doc = doc;
            Element = element;
        }

        internal DocumentBase Doc { get; set; }

        internal OpenXmlElement Element { get; }

        public Range Range
        {
            get { return new Range(this); }
        }

        public void Remove()
        {
            Element.Remove();
        }

        public virtual Node Clone(bool isCloneChildren)
        {
            return Wrap(Doc, Element.CloneNode(isCloneChildren));
        }

        /// <summary>
        /// Deletes the characters of the node (Range.Delete).
        /// </summary>
        internal virtual void DeleteContent()
        {
            foreach (var text in Element.Descendants<W.Text>().ToList())
            {
                text.Remove();
            }
        }

        /// <summary>
        /// The node for an element, or null for elements that are not nodes (properties, text, ...).
        /// </summary>
        internal static Node Wrap(DocumentBase doc, OpenXmlElement element)
        {
            switch (element)
            {
                case W.Table table: return new Table(doc, table);
                case W.TableRow row: return new Row(doc, row);
                case W.TableCell cell: return new Cell(doc, cell);
                case W.Paragraph paragraph: return new Paragraph(doc, paragraph);
                case W.Run run: return new Run(doc, run);
                case W.Drawing drawing: return new Shape(doc, drawing);
                default: return null;
            }
        }

        internal static bool IsOfType(NodeType nodeType, OpenXmlElement element)
        {
            switch (nodeType)
            {
                case NodeType.Table: return element is W.Table;
                case NodeType.Run: return element is W.Run;
                case NodeType.Shape: return element is W.Drawing;
                default: return false;
            }
        }
    }

    /// <summary>
    /// A node with child nodes.
    /// </summary>
    public abstract class CompositeNode : Node
    {
        internal CompositeNode(DocumentBase doc, OpenXmlElement element) : base(doc, element)
        {
        }

        internal IEnumerable<Node> ChildNodes
        {
            get { return Element.ChildElements.Select(x => Wrap(Doc, x)).Where(x => x != null); }
        }

        public Node LastChild
        {
            get { return ChildNodes.LastOrDefault(); }
        }

        public Node AppendChild(Node newChild)
        {
            if (newChild.Element.Parent != null)
            {
                newChild.Element.Remove();
            }
            Element.AppendChild(newChild.Element);
            return newChild;
        }

        /// <summary>
        /// Removes the child nodes; the element's own properties stay.
        /// </summary>
        public void RemoveAllChildren()
        {
            foreach (var child in ChildNodes.ToList())
            {
                child.Remove();
            }
        }

        /// <summary>
        /// The index-th node of the type (deep: in document order), or null when there is none.
        /// </summary>
        public Node GetChild(NodeType nodeType, int index, bool isDeep)
        {
            return GetChildNodes(nodeType, isDeep)[index];
        }

        public NodeCollection GetChildNodes(NodeType nodeType, bool isDeep)
        {
            var elements = isDeep ? Element.Descendants() : Element.ChildElements;
            return new NodeCollection(elements.Where(x => IsOfType(nodeType, x)).Select(x => Wrap(Doc, x)).ToList());
        }
    }

    /// <summary>
    /// The nodes found by a search; an index out of range gives null.
    /// </summary>
    public class NodeCollection : IEnumerable<Node>
    {
        private readonly List<Node> nodes;

        internal NodeCollection(List<Node> nodes)
        {
            this.nodes = nodes;
        }

        public Node this[int index]
        {
            get { return index >= 0 && index < nodes.Count ? nodes[index] : null; }
        }

        public IEnumerator<Node> GetEnumerator()
        {
            return nodes.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The text range of a node.
    /// </summary>
    public class Range
    {
        private readonly Node node;

        internal Range(Node node)
        {
            this.node = node;
        }

        public void Delete()
        {
            node.DeleteContent();
        }
    }
}
