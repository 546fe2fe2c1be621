// Stand-in for Microsoft.Office.Core (Office's COM interop): COM add-ins, command bars and the ribbon
// interfaces. Excel itself is not rebuilt; these hold the state that the add-in sets and reads.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Core
{
    public enum MsoBarPosition { msoBarLeft = 0, msoBarTop = 1, msoBarRight = 2, msoBarBottom = 3, msoBarFloating = 4, msoBarPopup = 5, msoBarMenuBar = 6 }

    public enum MsoControlType { msoControlButton = 1, msoControlPopup = 10 }

    public enum MsoButtonStyle { msoButtonAutomatic = 0, msoButtonIcon = 1, msoButtonCaption = 2, msoButtonIconAndCaption = 3 }

    public enum MsoButtonState { msoButtonUp = 0, msoButtonDown = -1 }

    public interface IRibbonControl
    {
        string Id { get; }
    }

    public interface IRibbonUI
    {
        void Invalidate();
    }

    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }

    /// <summary>The host's ribbon: it counts how often the add-in asked it to query its callbacks again.</summary>
    public class RibbonUI : IRibbonUI
    {
        public int Invalidations { get; private set; }

        public void Invalidate()
        {
            Invalidations++;
        }
    }

    public class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }
    }

    public class COMAddIn
    {
        public COMAddIn(string progId, object obj)
        {
            ProgId = progId;
            Object = obj;
            Connect = true;
        }

        public string ProgId { get; private set; }
        public object Object { get; set; }
        /// <summary>Setting false is how an add-in asks the host to unload it.</summary>
        public bool Connect { get; set; }
    }

    public class COMAddIns : IEnumerable
    {
        private readonly List<COMAddIn> items = new List<COMAddIn>();

        public void Add(COMAddIn addin)
        {
            items.Add(addin);
        }

        public int Count { get { return items.Count; } }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);

    public class CommandBarControl
    {
        public string Caption { get; set; }
        public string TooltipText { get; set; }
        public bool BeginGroup { get; set; }
        public bool Visible { get; set; }
        public bool Enabled { get; set; }
        public string Tag { get; set; }
    }

    public class CommandBarButton : CommandBarControl
    {
        public MsoButtonStyle Style { get; set; }
        public MsoButtonState State { get; set; }
        public stdole.IPictureDisp Picture { get; set; }
        public stdole.IPictureDisp Mask { get; set; }

        public event _CommandBarButtonEvents_ClickEventHandler Click;

        /// <summary>What the host does when the user presses the button: a disabled button does nothing.</summary>
        public void Execute()
        {
            bool cancel = false;
            if (Enabled && Click != null)
                Click(this, ref cancel);
        }
    }

    public class CommandBarPopup : CommandBarControl
    {
        private readonly CommandBarControls controls = new CommandBarControls();

        public CommandBarControls Controls { get { return controls; } }
    }

    public class CommandBarControls : IEnumerable
    {
        private readonly List<CommandBarControl> items = new List<CommandBarControl>();

        /// <summary>
        /// The Id, Parameter, Before and Temporary arguments are ignored in this stub: each control
        /// is appended at the end and kept, unlike Office, which inserts it before the Before
        /// position and drops a temporary control when the host closes.
        /// </summary>
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            // Any type other than a popup gives a plain button here, whereas Office builds edit
            // boxes, combo boxes and other control kinds for their types.
            CommandBarControl control = (MsoControlType)Type == MsoControlType.msoControlPopup
                ? (CommandBarControl)new CommandBarPopup() : new CommandBarButton();
            control.Visible = control.Enabled = true;
            items.Add(control);
            return control;
        }

        public int Count { get { return items.Count; } }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class CommandBar
    {
        private readonly CommandBars owner;
        private readonly CommandBarControls controls = new CommandBarControls();

        internal CommandBar(CommandBars owner, string name, MsoBarPosition position)
        {
            this.owner = owner;
            Name = name;
            Position = position;
        }

        public string Name { get; private set; }
        public CommandBarControls Controls { get { return controls; } }
        public int Left { get; set; }
        public int Top { get; set; }
        public MsoBarPosition Position { get; set; }
        public int RowIndex { get; set; }
        public bool Visible { get; set; }

        public void Delete()
        {
            owner.Remove(this);
        }
    }

    public class CommandBars : IEnumerable
    {
        private readonly List<CommandBar> bars = new List<CommandBar>();

        /// <summary>
        /// MenuBar and Temporary are ignored in this stub, so a new bar is kept, unlike Office,
        /// which drops a temporary bar when the host closes.
        /// </summary>
        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            string name = Name as string ?? "Custom " + (bars.Count + 1);
            if (bars.Exists(b => b.Name == name))
                throw new ArgumentException("A command bar named '" + name + "' exists already.");
            CommandBar bar = new CommandBar(this, name, Position is MsoBarPosition ? (MsoBarPosition)Position : MsoBarPosition.msoBarFloating);
            bars.Add(bar);
            return bar;
        }

        public CommandBar this[object index]
        {
            get
            {
                CommandBar bar = index is int ? bars[(int)index - 1] : bars.Find(b => b.Name == (string)index);
                if (bar == null)
                    throw new ArgumentException("No command bar named " + index);
                return bar;
            }
        }

        public int Count { get { return bars.Count; } }

        internal void Remove(CommandBar bar)
        {
            bars.Remove(bar);
        }

        public IEnumerator GetEnumerator()
        {
            return bars.GetEnumerator();
        }
    }
}
