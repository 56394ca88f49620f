// The plain stand-in of Visual Studio (the host program), not a rebuild of it: its text editor. An editor is
// a text box on a file; it raises the key-press event, and its commands (cut, paste, delete, save, close)
// raise the command events, as Visual Studio's editor does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using EnvDTE;
using static VisualStudio.StandIn;

namespace VisualStudio
{
    /// <summary>An open document (EnvDTE Document) with its window and text box.</summary>
    public class Editor : Document
    {
        internal readonly VisualStudioHost Host;
        readonly Encoding encoding;
        readonly Stack<string> undo = new Stack<string>();
        string savedText, lastText;
        bool undoing;
        public readonly EditorBox Box;
        public readonly Pane Pane;
        public readonly FileItem Item;
        public readonly EditorText Text;
        public readonly EditorSelection Caret;

        internal Editor(VisualStudioHost host, string path, FileItem item)
        {
            Host = host;
            FullName = path;
            Item = item;
            using (var reader = new StreamReader(Disk(path), new UTF8Encoding(false), true))
            {
                savedText = lastText = reader.ReadToEnd();
                encoding = reader.CurrentEncoding;
            }
            Text = new EditorText(this);
            Caret = new EditorSelection(this);
            Box = new EditorBox(this) { Text = savedText };
            Box.TextChanged += (s, e) =>
            {
                if (!undoing) undo.Push(lastText);
                lastText = Box.Text;
            };
            Pane = new Pane(host, Name, Constants.vsViewKindTextView, Box, host.EditorArea, this);
            host.Editors.Add(this);
        }

        public string FullName { get; }
        public string Name => System.IO.Path.GetFileName(Disk(FullName));
        public bool Saved { get => Box.Text == savedText; set => throw NI; }

        public vsSaveStatus Save(string FileName = "")
        {
            File.WriteAllText(Disk(string.IsNullOrEmpty(FileName) ? FullName : FileName), Box.Text, encoding);
            savedText = Box.Text;
            return vsSaveStatus.vsSaveSucceeded;
        }

        /// <summary>
        /// Only vsSaveChangesYes saves; the default vsSaveChangesPrompt closes without saving and
        /// without asking, whereas Visual Studio asks the user about unsaved changes for that
        /// value.
        /// </summary>
        public void Close(vsSaveChanges Save = vsSaveChanges.vsSaveChangesPrompt)
        {
            if (Save == vsSaveChanges.vsSaveChangesYes) this.Save();
            Host.Editors.Remove(this);
            Host.Remove(Pane);
        }

        /// <summary>
        /// Each text change, whether a single typed character or a whole command, is one undo step
        /// that restores the entire previous text, so typing undoes a character at a time here,
        /// unlike Visual Studio, which groups typing into larger undo units.
        /// </summary>
        public bool Undo()
        {
            if (undo.Count == 0) return false;
            undoing = true;
            Box.Text = lastText = undo.Pop();
            undoing = false;
            return true;
        }

        public void Activate() => Pane.Activate();
        public object Object(string ModelKind = "") => Text;

        /// <summary>Edit.Delete: the selection, or the character after the caret.</summary>
        internal void DeleteAtCaret()
        {
            if (Box.SelectionLength == 0 && Box.SelectionStart < Box.TextLength) Box.SelectionLength = 1;
            Box.SelectedText = "";
        }

        /// <summary>Caret index (0-based, in Box.Text) to line and column (1-based).</summary>
        internal int Line(int index) => Box.Text.Take(index).Count(c => c == '\n') + 1;
        internal int Column(int index) => index - (index == 0 ? 0 : Box.Text.LastIndexOf('\n', index - 1) + 1) + 1;

        // Members the add-in does not call:
        public DTE DTE => throw NI;
        public string Kind => throw NI;
        public Documents Collection => throw NI;
        public Window ActiveWindow => throw NI;
        public string Path => throw NI;
        public bool ReadOnly { get => throw NI; set => throw NI; }
        public Windows Windows => throw NI;
        public ProjectItem ProjectItem => throw NI;
        public object Selection => throw NI;
        public object get_Extender(string ExtenderName) => throw NI;
        public object ExtenderNames => throw NI;
        public string ExtenderCATID => throw NI;
        public int IndentSize => throw NI;
        public string Language { get => throw NI; set => throw NI; }
        public int TabSize => throw NI;
        public string Type => throw NI;
        public Window NewWindow() => throw NI;
        public bool Redo() => throw NI;
        public void PrintOut() => throw NI;
        public void ClearBookmarks() => throw NI;
        public bool MarkText(string Pattern, int Flags) => throw NI;
        public bool ReplaceText(string FindText, string ReplaceText, int Flags) => throw NI;
    }

    /// <summary>The editor's text box: its keys go through the host's commands and the key-press event.</summary>
    public class EditorBox : TextBox
    {
        readonly Editor editor;

        internal EditorBox(Editor editor)
        {
            this.editor = editor;
            Multiline = true;
            WordWrap = false;
            AcceptsTab = true;
            ScrollBars = ScrollBars.Both;
            Font = new Font(FontFamily.GenericMonospace, 10);
            AllowDrop = true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            var command = keyData == (Keys.Control | Keys.X) ? "Edit.Cut" : keyData == (Keys.Control | Keys.C) ? "Edit.Copy"
                : keyData == (Keys.Control | Keys.V) ? "Edit.Paste" : keyData == Keys.Delete ? "Edit.Delete" : null;
            if (command == null) return base.ProcessCmdKey(ref msg, keyData);
            Guard(() => editor.Host.ExecuteCommand(command, ""));
            return true;
        }

        /// <summary>Dropped text goes in at the point under the mouse, as in Visual Studio's editor.</summary>
        protected override void OnDragOver(DragEventArgs e)
        {
            e.Effect = e.Data.GetDataPresent(DataFormats.Text) ? DragDropEffects.Copy : DragDropEffects.None;
            if (e.Effect == DragDropEffects.Copy) Select(GetCharIndexFromPosition(PointToClient(new Point(e.X, e.Y))), 0);
            base.OnDragOver(e);
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            Focus();
            SelectedText = (string)e.Data.GetData(DataFormats.Text);
            base.OnDragDrop(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            e.Handled = editor.Host.HostEvents.RaiseBeforeKeyPress(e.KeyChar.ToString(), editor.Caret) || IsDisposed;
            base.OnKeyPress(e);
        }
    }

    /// <summary>DTE.Documents: the open editors.</summary>
    public class EditorCollection : Documents
    {
        readonly VisualStudioHost host;

        public EditorCollection(VisualStudioHost host) => this.host = host;

        public IEnumerator GetEnumerator() => host.Editors.ToList().GetEnumerator();

        // Members the add-in does not call:
        public DTE DTE => throw NI;
        public DTE Parent => throw NI;
        public int Count => throw NI;
        public Document Item(object index) => throw NI;
        public Document Add(string Kind) => throw NI;
        public void CloseAll(vsSaveChanges Save) => throw NI;
        public void SaveAll() => throw NI;
        public Document Open(string PathName, string Kind, bool ReadOnly) => throw NI;
    }

    /// <summary>Document.Object("TextDocument").</summary>
    public class EditorText : TextDocument
    {
        readonly Editor editor;

        internal EditorText(Editor editor) => this.editor = editor;

        public Document Parent => editor;
        public TextSelection Selection => editor.Caret;

        // Members the add-in does not call:
        public DTE DTE => throw NI;
        public TextPoint StartPoint => throw NI;
        public TextPoint EndPoint => throw NI;
        public string Language { get => throw NI; set => throw NI; }
        public string Type => throw NI;
        public int IndentSize => throw NI;
        public int TabSize => throw NI;
        public void ClearBookmarks() => throw NI;
        public bool MarkText(string Pattern, int vsFindOptionsValue) => throw NI;
        public bool ReplacePattern(string Pattern, string Replace, int vsFindOptionsValue, ref TextRanges Tags) => throw NI;
        public EditPoint CreateEditPoint(TextPoint TextPoint) => throw NI;
        public bool ReplaceText(string FindText, string ReplaceText, int vsFindOptionsValue) => throw NI;
        public void PrintOut() => throw NI;
    }

    /// <summary>The caret and selection of the text box. Offsets are 1-based, as in Visual Studio.</summary>
    public class EditorSelection : TextSelection
    {
        readonly Editor editor;

        internal EditorSelection(Editor editor) => this.editor = editor;

        TextBox Box => editor.Box;

        /// <summary>
        /// This is always the end of the selection, because the text box keeps no selection
        /// direction; in Visual Studio the active point can be the start when the selection was
        /// made backwards.
        /// </summary>
        public VirtualPoint ActivePoint => new EditorPoint(editor, Box.SelectionStart + Box.SelectionLength);
        public void SelectAll() => Box.Select(0, Box.TextLength);
        public void Cancel() => Box.Select(Box.SelectionStart + Box.SelectionLength, 0);
        public void EndOfDocument(bool Extend = false) => MoveTo(Box.TextLength, Extend);
        public void MoveToAbsoluteOffset(int Offset, bool Extend = false) => MoveTo(Offset - 1, Extend);
        public void MoveToPoint(TextPoint Point, bool Extend = false) => MoveTo(Point.AbsoluteCharOffset - 1, Extend);

        public void MoveToLineAndOffset(int Line, int Offset, bool Extend = false)
        {
            var lines = Box.Text.Split('\n');
            if (Line < 1 || Line > lines.Length || Offset < 1 || Offset > lines[Line - 1].Length + 1) throw new ArgumentException("No such line and offset");
            MoveTo(lines.Take(Line - 1).Sum(l => l.Length + 1) + Offset - 1, Extend);
        }

        /// <summary>Replaces the selection; flag 4 (ContainNewText) leaves the new text selected, else the caret goes after it.</summary>
        public void Insert(string Text, int Flags = 1)
        {
            // Only ContainNewText is honoured: CollapseToStart, InsertAtStart and InsertAtEnd are
            // ignored here, whereas in Visual Studio CollapseToStart, for example, leaves the
            // caret before the new text.
            int start = Box.SelectionStart;
            Box.SelectedText = Text;
            if ((Flags & (int)vsInsertFlags.vsInsertFlagsContainNewText) != 0) Box.Select(start, Text.Length);
        }

        public void DeleteLeft(int Count = 1)
        {
            if (Box.SelectionLength == 0) Box.Select(Math.Max(0, Box.SelectionStart - Count), Math.Min(Count, Box.SelectionStart));
            Box.SelectedText = "";
        }

        void MoveTo(int index, bool extend)
        {
            index = Math.Max(0, Math.Min(index, Box.TextLength));
            Box.Select(extend ? Math.Min(Box.SelectionStart, index) : index, extend ? Math.Abs(index - Box.SelectionStart) : 0);
        }

        // Members the add-in does not call:
        public DTE DTE => throw NI;
        public TextDocument Parent => throw NI;
        public VirtualPoint AnchorPoint => throw NI;
        public int AnchorColumn => throw NI;
        public int BottomLine => throw NI;
        public VirtualPoint BottomPoint => throw NI;
        public int CurrentColumn => throw NI;
        public int CurrentLine => throw NI;
        public bool IsEmpty => throw NI;
        public bool IsActiveEndGreater => throw NI;
        public string Text { get => throw NI; set => throw NI; }
        public int TopLine => throw NI;
        public VirtualPoint TopPoint => throw NI;
        public TextPane TextPane => throw NI;
        public vsSelectionMode Mode { get => throw NI; set => throw NI; }
        public TextRanges TextRanges => throw NI;
        public void ChangeCase(vsCaseOptions How) => throw NI;
        public void CharLeft(bool Extend, int Count) => throw NI;
        public void CharRight(bool Extend, int Count) => throw NI;
        public void ClearBookmark() => throw NI;
        public void Collapse() => throw NI;
        public void OutlineSection() => throw NI;
        public void Copy() => throw NI;
        public void Cut() => throw NI;
        public void Paste() => throw NI;
        public void Delete(int Count) => throw NI;
        public void DeleteWhitespace(vsWhitespaceOptions Direction) => throw NI;
        public void EndOfLine(bool Extend) => throw NI;
        public void StartOfLine(vsStartOfLineOptions Where, bool Extend) => throw NI;
        public void StartOfDocument(bool Extend) => throw NI;
        public bool FindPattern(string Pattern, int vsFindOptionsValue, ref TextRanges Tags) => throw NI;
        public bool ReplacePattern(string Pattern, string Replace, int vsFindOptionsValue, ref TextRanges Tags) => throw NI;
        public bool FindText(string Pattern, int vsFindOptionsValue) => throw NI;
        public bool ReplaceText(string Pattern, string Replace, int vsFindOptionsValue) => throw NI;
        public void GotoLine(int Line, bool Select) => throw NI;
        public void Indent(int Count) => throw NI;
        public void Unindent(int Count) => throw NI;
        public void InsertFromFile(string File) => throw NI;
        public void LineDown(bool Extend, int Count) => throw NI;
        public void LineUp(bool Extend, int Count) => throw NI;
        public void NewLine(int Count) => throw NI;
        public void SetBookmark() => throw NI;
        public bool NextBookmark() => throw NI;
        public bool PreviousBookmark() => throw NI;
        public void PadToColumn(int Column) => throw NI;
        public void SmartFormat() => throw NI;
        public void SelectLine() => throw NI;
        public void SwapAnchor() => throw NI;
        public void Tabify() => throw NI;
        public void Untabify() => throw NI;
        public void WordLeft(bool Extend, int Count) => throw NI;
        public void WordRight(bool Extend, int Count) => throw NI;
        public void Backspace(int Count) => throw NI;
        public void DestructiveInsert(string Text) => throw NI;
        public void MoveTo(int Line, int Column, bool Extend) => throw NI;
        public void MoveToDisplayColumn(int Line, int Column, bool Extend) => throw NI;
        public void PageUp(bool Extend, int Count) => throw NI;
        public void PageDown(bool Extend, int Count) => throw NI;
    }

    /// <summary>A caret position (TextSelection.ActivePoint).</summary>
    public class EditorPoint : VirtualPoint
    {
        readonly Editor editor;
        readonly int index;

        internal EditorPoint(Editor editor, int index)
        {
            this.editor = editor;
            this.index = index;
        }

        public int Line => editor.Line(index);
        public int LineCharOffset => editor.Column(index);
        /// <summary>
        /// The index counts the text box's "\r\n" line breaks as two characters, so on the second
        /// line and after this is larger than Visual Studio's offset, which counts each line break
        /// as one.
        /// </summary>
        public int AbsoluteCharOffset => index + 1;

        // Members the add-in does not call:
        public DTE DTE => throw NI;
        public TextDocument Parent => throw NI;
        public int DisplayColumn => throw NI;
        public bool AtEndOfDocument => throw NI;
        public bool AtStartOfDocument => throw NI;
        public bool AtEndOfLine => throw NI;
        public bool AtStartOfLine => throw NI;
        public int LineLength => throw NI;
        public CodeElement get_CodeElement(vsCMElement Scope) => throw NI;
        public int VirtualCharOffset => throw NI;
        public int VirtualDisplayColumn => throw NI;
        public bool EqualTo(TextPoint Point) => throw NI;
        public bool LessThan(TextPoint Point) => throw NI;
        public bool GreaterThan(TextPoint Point) => throw NI;
        public bool TryToShow(vsPaneShowHow How, object PointOrCount) => throw NI;
        public EditPoint CreateEditPoint() => throw NI;
    }
}
