// A stand-in for the HTML engine behind System.Windows.Forms.WebBrowser under Mono. It is not an
// engine and renders nothing: it lets the program's own pages run where no engine is installed.
// With MONO_BROWSER_ENGINE=webkit, Mono's WebBrowser loads this assembly (mono-webkit, found beside
// the exe) and creates Mono.WebKit.WebBrowser. The stand-in keeps the HTML it is given, through
// DocumentText (OuterHTML) and Document.Write, and raises LoadFinished when content is set or
// reloaded, which is when Mono's WebBrowser hands out its Document. A member that nothing calls does
// nothing.
using System;
using System.IO;
using System.Text;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

// The events are the interfaces'; a renderer would raise them.
#pragma warning disable 67

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private readonly HtmlText document;

        public WebBrowser()
        {
            document = new HtmlText(this);
        }

        public bool Load(IntPtr handle, int width, int height)
        {
            return Initialized = true;
        }

        /// <summary>
        /// Bytes are always decoded as UTF-8 here; a real engine takes the charset from the content
        /// or its headers.
        /// </summary>
        public void Render(byte[] data)
        {
            document.Write(Encoding.UTF8.GetString(data));
        }

        public void Render(string html)
        {
            document.Write(html);
        }

        /// <summary>
        /// uri and contentType are ignored: the HTML is kept as is, and relative links are not
        /// resolved against uri as an engine would.
        /// </summary>
        public void Render(string html, string uri, string contentType)
        {
            document.Write(html);
        }

        /// <summary>
        /// Mono's WebBrowser reloads whenever it is enabled or disabled, as a modal dialog does.
        /// </summary>
        public void Reload(ReloadOption option)
        {
            raiseLoadFinished();
        }

        internal void raiseLoadFinished()
        {
            // The finished URL is always about:blank, whatever was loaded.
            LoadFinished?.Invoke(this, new LoadFinishedEventArgs("about:blank"));
        }

        public IDocument Document => document;
        public bool Initialized { get; set; }
        public IWindow Window { get; set; }
        public bool Offline { get; set; }
        public INavigation Navigation => this;
        public bool CanGoBack { get; set; }
        public bool CanGoForward { get; set; }
        public int HistoryCount { get; set; }

        public void Shutdown() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public void ExecuteScript(string script) { }
        public bool Back() => false;
        public bool Forward() => false;
        public void Home() { }
        public void Reload() { }
        public void Stop() { }
        public void Go(int index) { }
        public void Go(int index, bool relative) { }
        public void Go(string url) { }
        public void Go(string url, LoadFlags flags) { }

        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;
    }

    /// <summary>
    /// The document and its one element, whose HTML is the whole page.
    /// </summary>
    public class HtmlText : IDocument, IElement
    {
        private readonly WebBrowser browser;
        private string html = "";

        internal HtmlText(WebBrowser browser)
        {
            this.browser = browser;
        }

        /// <summary>
        /// Written after loading, the text replaces the page, as a browser's document.write does.
        /// </summary>
        public void Write(string text)
        {
            OuterHTML = text;
        }

        public string OuterHTML
        {
            get { return html; }
            set { html = value; browser.raiseLoadFinished(); }
        }

        public IElement DocumentElement => this;

        /// <summary>
        /// Every DOM lookup and change below gives null, false or nothing, where a real document
        /// would find, create or change nodes.
        /// </summary>
        public IAttribute CreateAttribute(string name) => null;
        public IElement CreateElement(string tagName) => null;
        public IElement GetElementById(string id) => null;
        public IElement GetElement(int x, int y) => null;
        public IElementCollection GetElementsByTagName(string name) => null;
        public string InvokeScript(string script) => null;
        public IElement AppendChild(IElement child) => null;
        public void Blur() { }
        public void Focus() { }
        public bool HasAttribute(string name) => false;
        public string GetAttribute(string name) => null;
        public void ScrollIntoView(bool alignWithTop) { }
        public void SetAttribute(string name, string value) { }
        public INode InsertBefore(INode child, INode refChild) => null;
        public INode ReplaceChild(INode child, INode oldChild) => null;
        public INode RemoveChild(INode child) => null;
        public INode AppendChild(INode child) => null;
        public void FireEvent(string eventName) { }
        public void AttachEventHandler(string eventName, EventHandler handler) { }
        public void DetachEventHandler(string eventName, EventHandler handler) { }
        public void AttachEventHandler(string eventName, Delegate handler) { }
        public void DetachEventHandler(string eventName, Delegate handler) { }

        public IElement Active { get; set; }
        public string ActiveLinkColor { get; set; }
        public IElementCollection Anchors { get; set; }
        public IElementCollection Applets { get; set; }
        public string Background { get; set; }
        public string BackColor { get; set; }
        public IElement Body { get; set; }
        public string Charset { get; set; }
        public string Cookie { get; set; }
        public IDocumentType DocType { get; set; }
        public string Domain { get; set; }
        public string ForeColor { get; set; }
        public IElementCollection Forms { get; set; }
        public IElementCollection Images { get; set; }
        public IDOMImplementation Implementation { get; set; }
        public string LinkColor { get; set; }
        public IElementCollection Links { get; set; }
        public IStylesheetList Stylesheets { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public string VisitedLinkColor { get; set; }
        public IWindow Window { get; set; }
        public IElementCollection All { get; set; }
        public IElementCollection Children { get; set; }
        public int ClientWidth { get; set; }
        public int ClientHeight { get; set; }
        public int ScrollHeight { get; set; }
        public int ScrollWidth { get; set; }
        public int ScrollLeft { get; set; }
        public int ScrollTop { get; set; }
        public int OffsetHeight { get; set; }
        public int OffsetWidth { get; set; }
        public int OffsetLeft { get; set; }
        public int OffsetTop { get; set; }
        public IElement OffsetParent { get; set; }
        public string InnerText { get; set; }
        /// <summary>
        /// InnerHTML and the other text properties are plain fields, not tied to OuterHTML as they
        /// are in a real DOM.
        /// </summary>
        public string InnerHTML { get; set; }
        public string OuterText { get; set; }
        public string Style { get; set; }
        public int TabIndex { get; set; }
        public string TagName { get; set; }
        public bool Disabled { get; set; }
        public Stream ContentStream { get; set; }
        public IAttributeCollection Attributes { get; set; }
        public INodeList ChildNodes { get; set; }
        public INode FirstChild { get; set; }
        public INode LastChild { get; set; }
        public string LocalName { get; set; }
        public INode Next { get; set; }
        public IDocument Owner { get; set; }
        public INode Parent { get; set; }
        public INode Previous { get; set; }
        public NodeType Type { get; set; }
        public string Value { get; set; }
        public IntPtr AccessibleObject { get; set; }

        public event EventHandler LoadStopped;
        public event NodeEventHandler Click, DoubleClick, KeyDown, KeyPress, KeyUp, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseOver, MouseUp, OnFocus, OnBlur;
    }
}
