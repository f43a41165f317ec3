// Stand-in for Microsoft.Office.Core (office.dll): the classic command bars that an add-in adds its
// menus and toolbars to, and the COMAddIn object that Office hands to an add-in.
// The host window (ExcelStandIn.HostWindow) shows these bars and raises the buttons' Click events.
using System;
using System.Collections;
using System.Collections.Generic;
using Extensibility;

namespace Microsoft.Office.Core
{
    public enum MsoControlType
    {
        msoControlCustom = 0,
        msoControlButton = 1,
        msoControlEdit = 2,
        msoControlDropdown = 3,
        msoControlComboBox = 4,
        msoControlButtonDropdown = 5,
        msoControlSplitDropdown = 6,
        msoControlOCXDropdown = 7,
        msoControlGenericDropdown = 8,
        msoControlGraphicDropdown = 9,
        msoControlPopup = 10,
        msoControlGraphicPopup = 11,
        msoControlButtonPopup = 12,
        msoControlSplitButtonPopup = 13,
        msoControlSplitButtonMRUPopup = 14,
        msoControlLabel = 15
    }

    public enum MsoButtonStyle
    {
        msoButtonAutomatic = 0,
        msoButtonIcon = 1,
        msoButtonCaption = 2,
        msoButtonIconAndCaption = 3,
        msoButtonIconAndWrapCaption = 7,
        msoButtonIconAndCaptionBelow = 11,
        msoButtonWrapCaption = 14,
        msoButtonIconAndWrapCaptionBelow = 15
    }

    public enum MsoBarPosition
    {
        msoBarLeft = 0,
        msoBarTop = 1,
        msoBarRight = 2,
        msoBarBottom = 3,
        msoBarFloating = 4,
        msoBarPopup = 5,
        msoBarMenuBar = 6
    }

    public enum MsoButtonState
    {
        msoButtonUp = 0,
        msoButtonDown = -1,
        msoButtonMixed = 2
    }

    public enum MsoBarType
    {
        msoBarTypeNormal = 0,
        msoBarTypeMenuBar = 1,
        msoBarTypePopup = 2
    }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    internal static class CoreUtil
    {
        public static bool IsMissing(object o) { return o == null || o is System.Reflection.Missing; }
    }

    /// <summary>All command bars of the host. Raises Changed when a bar or control changes, for the host window.</summary>
    public class CommandBars : IEnumerable
    {
        private readonly List<CommandBar> mBars = new List<CommandBar>();
        internal event EventHandler Changed;

        internal CommandBars()
        {
            // Excel's built-in bars; only their names matter to add-ins.
            AddBuiltIn("Worksheet Menu Bar", MsoBarPosition.msoBarTop, MsoBarType.msoBarTypeMenuBar);
            AddBuiltIn("Standard", MsoBarPosition.msoBarTop, MsoBarType.msoBarTypeNormal);
            AddBuiltIn("Formatting", MsoBarPosition.msoBarTop, MsoBarType.msoBarTypeNormal);
            AddBuiltIn("Cell", MsoBarPosition.msoBarPopup, MsoBarType.msoBarTypePopup);
        }

        private void AddBuiltIn(string name, MsoBarPosition pos, MsoBarType type)
        {
            CommandBar bar = new CommandBar(this, name, pos, type, true);
            mBars.Add(bar);
        }

        internal void OnChanged() { EventHandler h = Changed; if (h != null) h(this, EventArgs.Empty); }
        internal void RemoveBar(CommandBar bar) { mBars.Remove(bar); OnChanged(); }
        internal IList<CommandBar> Bars { get { return mBars; } }

        public int Count { get { return mBars.Count; } }

        public CommandBar this[object Index]
        {
            get
            {
                if (Index is string)
                {
                    foreach (CommandBar b in mBars)
                        if (string.Equals(b.Name, (string)Index, StringComparison.OrdinalIgnoreCase) ||
                            string.Equals(b.NameLocal, (string)Index, StringComparison.OrdinalIgnoreCase))
                            return b;
                    throw new ArgumentException("Command bar not found: " + Index);
                }
                int i = Convert.ToInt32(Index);
                if (i < 1 || i > mBars.Count) throw new ArgumentException("Command bar index out of range: " + i);
                return mBars[i - 1];
            }
        }

        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            string name = CoreUtil.IsMissing(Name) ? "Custom " + (mBars.Count + 1) : Name.ToString();
            foreach (CommandBar b in mBars)
                if (string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase))
                    throw new ArgumentException("A command bar named '" + name + "' already exists.");
            MsoBarPosition pos = CoreUtil.IsMissing(Position) ? MsoBarPosition.msoBarFloating : (MsoBarPosition)Convert.ToInt32(Position);
            bool menu = !CoreUtil.IsMissing(MenuBar) && Convert.ToBoolean(MenuBar);
            CommandBar bar = new CommandBar(this, name, pos, menu ? MsoBarType.msoBarTypeMenuBar : MsoBarType.msoBarTypeNormal, false);
            bar.Visible = false; // a new bar is hidden until the add-in shows it, as in Office
            mBars.Add(bar);
            OnChanged();
            return bar;
        }

        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible)
        {
            foreach (CommandBar bar in mBars)
            {
                CommandBarControl c = bar.FindControl(Type, Id, Tag, Visible, true);
                if (c != null) return c;
            }
            return null;
        }

        public IEnumerator GetEnumerator() { return new List<CommandBar>(mBars).GetEnumerator(); }
    }

    public class CommandBar
    {
        private readonly CommandBars mOwner;
        private string mNameLocal;
        private bool mVisible = true;
        private bool mEnabled = true;

        internal CommandBar(CommandBars owner, string name, MsoBarPosition position, MsoBarType type, bool builtIn)
        {
            mOwner = owner;
            Name = name;
            mNameLocal = name;
            Position = position;
            Type = type;
            BuiltIn = builtIn;
            Controls = new CommandBarControls(this);
        }

        internal CommandBars Owner { get { return mOwner; } }
        internal void OnChanged() { if (mOwner != null) mOwner.OnChanged(); }

        public string Name { get; set; }
        public string NameLocal { get { return mNameLocal; } set { mNameLocal = value; OnChanged(); } }
        public MsoBarPosition Position { get; set; }
        public MsoBarType Type { get; private set; }
        public bool BuiltIn { get; private set; }
        public CommandBarControls Controls { get; private set; }
        public bool Visible { get { return mVisible; } set { mVisible = value; OnChanged(); } }
        public bool Enabled { get { return mEnabled; } set { mEnabled = value; OnChanged(); } }
        public object Parent { get { return mOwner; } }

        public void Delete()
        {
            if (BuiltIn) throw new InvalidOperationException("A built-in command bar cannot be deleted.");
            if (mOwner != null) mOwner.RemoveBar(this);
        }

        public CommandBarControl FindControl(object Type, object Id, object Tag, object Visible, object Recursive)
        {
            bool recursive = !CoreUtil.IsMissing(Recursive) && Convert.ToBoolean(Recursive);
            return Controls.Find(Type, Id, Tag, Visible, recursive);
        }
    }

    public class CommandBarControls : IEnumerable
    {
        private readonly List<CommandBarControl> mItems = new List<CommandBarControl>();
        internal CommandBar Bar { get; private set; }

        internal CommandBarControls(CommandBar bar) { Bar = bar; }
        internal IList<CommandBarControl> Items { get { return mItems; } }

        public int Count { get { return mItems.Count; } }

        public CommandBarControl this[object Index]
        {
            get
            {
                if (Index is string)
                {
                    foreach (CommandBarControl c in mItems)
                        if (string.Equals(c.Caption.Replace("&", ""), ((string)Index).Replace("&", ""), StringComparison.OrdinalIgnoreCase))
                            return c;
                    throw new ArgumentException("Control not found: " + Index);
                }
                return mItems[Convert.ToInt32(Index) - 1];
            }
        }

        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            MsoControlType type = CoreUtil.IsMissing(Type) ? MsoControlType.msoControlButton : (MsoControlType)Convert.ToInt32(Type);
            CommandBarControl c;
            switch (type)
            {
                case MsoControlType.msoControlPopup:
                case MsoControlType.msoControlGraphicPopup:
                case MsoControlType.msoControlButtonPopup:
                case MsoControlType.msoControlSplitButtonPopup:
                    c = new CommandBarPopup(this, type);
                    break;
                default:
                    c = new CommandBarButton(this, type);
                    break;
            }
            if (!CoreUtil.IsMissing(Id)) c.Id = Convert.ToInt32(Id);
            if (!CoreUtil.IsMissing(Parameter)) c.Parameter = Parameter.ToString();
            int at = mItems.Count;
            if (!CoreUtil.IsMissing(Before))
                at = Math.Max(0, Math.Min(mItems.Count, Convert.ToInt32(Before) - 1));
            mItems.Insert(at, c);
            Bar.OnChanged();
            return c;
        }

        internal void Remove(CommandBarControl c) { mItems.Remove(c); Bar.OnChanged(); }

        internal CommandBarControl Find(object Type, object Id, object Tag, object Visible, bool recursive)
        {
            foreach (CommandBarControl c in mItems)
            {
                bool ok = true;
                if (!CoreUtil.IsMissing(Type) && (int)c.Type != Convert.ToInt32(Type)) ok = false;
                if (!CoreUtil.IsMissing(Id) && c.Id != Convert.ToInt32(Id)) ok = false;
                if (!CoreUtil.IsMissing(Tag) && Tag.ToString().Length > 0 && c.Tag != Tag.ToString()) ok = false;
                if (!CoreUtil.IsMissing(Visible) && Convert.ToBoolean(Visible) && !c.Visible) ok = false;
                if (ok) return c;
                CommandBarPopup p = c as CommandBarPopup;
                if (recursive && p != null)
                {
                    CommandBarControl f = p.Controls.Find(Type, Id, Tag, Visible, true);
                    if (f != null) return f;
                }
            }
            return null;
        }

        public IEnumerator GetEnumerator() { return new List<CommandBarControl>(mItems).GetEnumerator(); }
    }

    public class CommandBarControl
    {
        private readonly CommandBarControls mOwner;
        private string mCaption = "";
        private string mTag = "";
        private string mTooltip = "";
        private bool mEnabled = true, mVisible = true, mBeginGroup;

        internal CommandBarControl(CommandBarControls owner, MsoControlType type)
        {
            mOwner = owner;
            Type = type;
            Id = 1;
        }

        internal void OnChanged() { if (mOwner != null) mOwner.Bar.OnChanged(); }

        public MsoControlType Type { get; private set; }
        public int Id { get; internal set; }
        public string Caption { get { return mCaption; } set { mCaption = value ?? ""; OnChanged(); } }
        public string Tag { get { return mTag; } set { mTag = value ?? ""; OnChanged(); } }
        public string TooltipText { get { return mTooltip; } set { mTooltip = value ?? ""; OnChanged(); } }
        public bool Enabled { get { return mEnabled; } set { mEnabled = value; OnChanged(); } }
        public bool Visible { get { return mVisible; } set { mVisible = value; OnChanged(); } }
        public bool BeginGroup { get { return mBeginGroup; } set { mBeginGroup = value; OnChanged(); } }
        public string OnAction { get; set; }
        public string Parameter { get; set; }
        public string DescriptionText { get; set; }
        public CommandBar Parent { get { return mOwner == null ? null : mOwner.Bar; } }
        public int Index { get { return mOwner == null ? 0 : mOwner.Items.IndexOf(this) + 1; } }

        public void Delete(object Temporary)
        {
            if (mOwner == null || !mOwner.Items.Contains(this))
                throw new InvalidOperationException("The control has already been deleted.");
            mOwner.Remove(this);
        }

        public virtual void Execute() { }
    }

    public class CommandBarButton : CommandBarControl
    {
        private MsoButtonStyle mStyle = MsoButtonStyle.msoButtonAutomatic;
        private int mFaceId;
        private stdole.IPictureDisp mPicture, mMask;

        internal CommandBarButton(CommandBarControls owner, MsoControlType type) : base(owner, type) { }

        public event _CommandBarButtonEvents_ClickEventHandler Click;

        public MsoButtonStyle Style { get { return mStyle; } set { mStyle = value; OnChanged(); } }
        public int FaceId { get { return mFaceId; } set { mFaceId = value; OnChanged(); } }
        public stdole.IPictureDisp Picture { get { return mPicture; } set { mPicture = value; OnChanged(); } }
        public stdole.IPictureDisp Mask { get { return mMask; } set { mMask = value; OnChanged(); } }
        public MsoButtonState State { get; set; }
        public string ShortcutText { get; set; }

        /// <summary>Does what a click on the button does: raises Click.</summary>
        public override void Execute()
        {
            if (!Enabled) return;
            _CommandBarButtonEvents_ClickEventHandler h = Click;
            bool cancel = false;
            if (h != null) h(this, ref cancel);
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        internal CommandBarPopup(CommandBarControls owner, MsoControlType type) : base(owner, type)
        {
            CommandBar = new CommandBar(owner.Bar.Owner, "", MsoBarPosition.msoBarPopup, MsoBarType.msoBarTypePopup, false);
            Controls = CommandBar.Controls;
        }

        public CommandBar CommandBar { get; private set; }
        public CommandBarControls Controls { get; private set; }
    }

    /// <summary>
    /// The add-in as Office registers it. The start program creates it with the host application and
    /// the add-in object; setting Connect calls the add-in's OnConnection/OnDisconnection, as Office does.
    /// </summary>
    public class COMAddIn
    {
        private bool mConnect;

        public COMAddIn(object application, string progId, string description, object addIn)
        {
            Application = application;
            ProgId = progId;
            Description = description;
            Object = addIn;
        }

        public object Application { get; private set; }
        public string ProgId { get; private set; }
        public string Description { get; set; }
        public string Guid { get; set; }
        public object Object { get; set; }
        public object Parent { get { return Application; } }

        public bool Connect
        {
            get { return mConnect; }
            set
            {
                if (value == mConnect) return;
                IDTExtensibility2 addIn = Object as IDTExtensibility2;
                Array custom = new object[0];
                mConnect = value;
                if (addIn == null) return;
                if (value)
                {
                    addIn.OnConnection(Application, ext_ConnectMode.ext_cm_AfterStartup, this, ref custom);
                }
                else
                {
                    addIn.OnDisconnection(ext_DisconnectMode.ext_dm_UserClosed, ref custom);
                    if (Disconnected != null) Disconnected(addIn);
                }
            }
        }

        /// <summary>Raised with the add-in object when Connect turns it off; the host window then removes its ribbon, as Excel does.</summary>
        internal static event Action<object> Disconnected;

        /// <summary>Marks the add-in as connected without calling it (the start program calls OnConnection itself).</summary>
        public void SetConnected(bool connected) { mConnect = connected; }
    }
}
