/*
 * Keeps, for each HTML file shown in a WebBrowser, a list of records that pair an element id and
 * an event type with a handler, and attaches those handlers to the matching elements when asked.
 * Two static lists, kept index-aligned, map an upper-cased file path to its DomEvents instance, so
 * the records outlive a reload of the same file. The expected cycle is to get the instance with
 * GetCurrent, set Dom to the newly loaded document, and call BindHtmlDomcument. Insert adds
 * records, CancelEvent drops them, and Remove forgets a whole file.
 */
using System;
using System.Windows.Forms;
using System.Collections;

namespace Ellanor.Live.BLL
{
    /// <summary>
    /// Read-only record of one pending binding: which element, which event, and which handler.
    /// </summary>
    public class EventItem
    {
        private String elementId;
        private EventType eventType;
        private HtmlElementEventHandler handler;
        public String ElementId
        {
            get{return elementId;}
        }
        public EventType Type
        {
            get { return eventType; }
        }
        public HtmlElementEventHandler Handler
        {
            get { return handler; }
        }
        public EventItem(String elemId,EventType eventType,HtmlElementEventHandler handler)
        {
            this.elementId = elemId;
            this.eventType = eventType;
            this.handler = handler;
        }
    }
    /// <summary>
    /// 文档事件管理器
    /// </summary>
    public class DomEvents
    {
        //存储全局所有文档路径的集合
        private static ArrayList Files =new ArrayList();
        //存储全局所有对应DomEvents的集合
        private static ArrayList ObjectPull = new ArrayList();

        //HTML文档的事件元素列队
        private ArrayList events;
        //当前WebBrowser的文档对象
        private HtmlDocument dom;

        /// <summary>
        /// Starts with no records. The document can be replaced later through Dom.
        /// </summary>
        public DomEvents(HtmlDocument dom)
        {
            this.dom = dom;
            events = new ArrayList();
        }


        /// <summary>
        /// 添加一个文档的事件的列表
        /// </summary>
        public void Insert(String elemId,EventType eventType,HtmlElementEventHandler handler)
        {
            // Duplicates are not checked. The same id, type and handler added twice are bound
            // twice.
            events.Add(new EventItem(elemId,eventType,handler));
        }
        /// <summary>
        /// 弹出一个事件对象的事件处理器
        /// </summary>
        public EventItem Pop(int i)
        {
            // The caller must pass an index from 0 to Count-1. The Count check only returns null
            // when the list is empty.
            if (events.Count > 0)
            {
                EventItem elemEvent = (EventItem)events[i];
                return elemEvent;
            }
            return null;
        }

        //***********************************
        //*******属性************************
        //***********************************
        /// <summary>
        /// 当前文档的Dom属性
        /// </summary>
        public HtmlDocument Dom
        {
            get{return this.dom;}
            set { this.dom = value; }
        }
        /// <summary>
        /// 返回当前的事件元素个数
        /// </summary>
        public int Count
        {
            get
            {
                return events.Count;
            }
        }
        /// <summary>
        /// 判断是否有事件元素
        /// </summary>
        public bool HasItem()
        {
            return events.Count>0;
        }

        public void BindHtmlDomcument()
        {
            // Every record is bound on each call, and ids not found in the current document are
            // skipped but kept for later loads. Each call adds a new subscription, so two calls on
            // the same loaded document make a handler fire twice.
            for (int i = 0; i < events.Count; i++)
            {
                EventItem elemEvent = Pop(i);
                HtmlElement elem = dom.GetElementById(elemEvent.ElementId);
                if (elem != null)
                {
                    BindEvent(elem,elemEvent.Handler,elemEvent.Type);
                }
            }
        }
        /// <summary>
        /// The handler is wrapped in a new delegate over its Invoke method. All nineteen EventType
        /// names have a case; any other integer cast to EventType binds nothing.
        /// </summary>
        public void BindEvent(HtmlElement elem,HtmlElementEventHandler handler,EventType type)
        {
            switch (type)
            {
                case EventType.Click:
                    elem.Click += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.DoubleClick:
                    elem.DoubleClick += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.Drag:
                    elem.Drag += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.DragEnd:
                    elem.DragEnd += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.DragLeave:
                    elem.DragLeave += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.DragOver:
                    elem.DragOver += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.Focusing:
                    elem.Focusing += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.GotFocus:
                    elem.GotFocus += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.KeyDown:
                    elem.KeyDown += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.KeyPress:
                    elem.KeyPress += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.KeyUp:
                    elem.KeyUp += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.LosingFocus:
                    elem.LosingFocus += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.LostFocus:
                    elem.LostFocus += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.MouseDown:
                    elem.MouseDown += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.MouseEnter:
                    elem.MouseEnter += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.MouseLeave:
                    elem.MouseLeave += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.MouseMove:
                    elem.MouseMove += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.MouseOver:
                    elem.MouseOver += new HtmlElementEventHandler(handler.Invoke);
                    break;
                case EventType.MouseUp:
                    elem.MouseUp += new HtmlElementEventHandler(handler.Invoke);
                    break;
            }
        }

        //取消一个文档事件元素
        public void CancelEvent(String elemId,String eventTypeName)
        {
            // Parsing ignores case, so "click" gives EventType.Click. An unknown name throws
            // ArgumentException.
            EventType eventType = (EventType)System.Enum.Parse(typeof(EventType), eventTypeName, true);//第三个参数 是否忽略大小写
            for (int i = 0; i < events.Count; i++)
            {
                EventItem item = (EventItem)events[i];
                // After RemoveAt, the decrement keeps i on the item that moved down, so
                // back-to-back matches are all removed. Handlers already attached to elements stay
                // attached. Only later BindHtmlDomcument calls stop binding them.
                if (item.ElementId == elemId && item.Type == eventType)
                    events.RemoveAt(i--);
            }
        }
        //全局Files和ObjectPull成对添加:将一个文档的路径和对应的文档事件处理池添加到全局集合
        private static void Add(String filePath,DomEvents events)
        {
            // Files and ObjectPull must grow together so that index i in one matches index i in
            // the other.
            Files.Add(filePath.ToUpper());
            ObjectPull.Add(events);
        }

        //删除一个文档
        public static void Remove(String filePath)
        {
            // Only the first matching path is removed, from both lists at the same index. An
            // unknown path changes nothing.
            filePath = filePath.ToUpper();
            for (int i = 0; i < Files.Count; i++)
            {
                String file = (String)Files[i];
                if (file == filePath)
                {
                    Files.RemoveAt(i);
                    ObjectPull.RemoveAt(i);
                    return;
                }
            }
        }
        /// <summary>
        /// 通过一个DOM返回一个DomEvents实体,如果没有则创建一个新的对象
        /// </summary>
        public static DomEvents GetCurrent(HtmlDocument dom,String filePath)//文档路径
        {
            DomEvents events = null;
            // An empty registry always creates and registers a new instance.
            if (Files.Count == 0)
            {
                events = new DomEvents(dom);
                Add(filePath, events);
                return events;
            }
            else
            {
                // A match returns the stored instance and ignores the dom argument. With Files =
                // ["A.HTM","B.HTM"] and path "c.htm", neither entry matches, so on i=1 (the last
                // index) a new instance is added. Files now has 3 entries, so the loop runs once
                // more with i=2, matches "C.HTM", and returns that same new instance.
                for (int i = 0; i < Files.Count; i++)
                {
                    String file = (String)Files[i];
                    if (file == filePath.ToUpper())
                    {
                        events = (DomEvents)ObjectPull[i];
                        break;
                    }
                    else
                    {
                        if (i == Files.Count - 1)
                        {
                             events = new DomEvents(dom);
                             Add(filePath, events);
                        }
                    }
                }
            }
            return events;
        }
    }
}
