// Stands in for FairyGUI's runtime: text fields (plain, rich, input), their format and sizing
// types. Text is kept, not drawn.
using FairyGUI.Utils;

namespace FairyGUI
{
    public enum AutoSizeType
    {
        None,
        Both,
        Height,
        Shrink
    }

    public enum AlignType
    {
        Left,
        Center,
        Right
    }

    /// <summary>The format of a text field; textFormat hands out a copy, assigned back to apply.</summary>
    public class TextFormat
    {
        public int size = 12;

        internal TextFormat Clone()
        {
            return (TextFormat)MemberwiseClone();
        }
    }

    public class GTextField : GObject
    {
        protected string _text = string.Empty;
        TextFormat _textFormat = new TextFormat();

        public override string text
        {
            get { return _text; }
            set { _text = value ?? string.Empty; }
        }

        public TextFormat textFormat
        {
            get { return _textFormat.Clone(); }
            set { _textFormat = value == null ? new TextFormat() : value.Clone(); }
        }

        public AutoSizeType autoSize { get; set; }

        public bool singleLine { get; set; }

        internal override void Setup_BeforeAdd(XML xml)
        {
            base.Setup_BeforeAdd(xml);
            _textFormat.size = xml.GetAttributeInt("fontSize", _textFormat.size);
            switch (xml.GetAttribute("autoSize", "both"))
            {
                case "none": autoSize = AutoSizeType.None; break;
                case "height": autoSize = AutoSizeType.Height; break;
                case "shrink": autoSize = AutoSizeType.Shrink; break;
                default: autoSize = AutoSizeType.Both; break;
            }
            singleLine = xml.GetAttributeBool("singleLine", false);
            text = xml.GetAttribute("text", string.Empty);
        }
    }

    public class GRichTextField : GTextField
    {
        EventListener _onClickLink;

        /// <summary>Raised with the link's href as data.</summary>
        public EventListener onClickLink { get { return _onClickLink ?? (_onClickLink = new EventListener(this, "onClickLink")); } }
    }

    /// <summary>The display object that holds an input field's text.</summary>
    public class InputTextField : DisplayObject
    {
        public string text
        {
            get { return ((GTextInput)gOwner).text; }
            set { ((GTextInput)gOwner).text = value; }
        }
    }

    public class GTextInput : GTextField
    {
        EventListener _onChanged;

        internal override DisplayObject CreateDisplayObject()
        {
            return new InputTextField();
        }

        public InputTextField inputTextField { get { return (InputTextField)displayObject; } }

        /// <summary>Raised when the typed text changes.</summary>
        public EventListener onChanged { get { return _onChanged ?? (_onChanged = new EventListener(this, "onChanged")); } }
    }
}
