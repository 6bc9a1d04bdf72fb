// Stands in for FairyGUI's runtime: TypingEffect, which shows a text field's text one character
// at a time.
namespace FairyGUI
{
    public class TypingEffect
    {
        readonly GTextField _textField;
        readonly string _text;
        int _printIndex;
        bool _started;

        /// <summary>Takes the field's text and empties it; each Print shows one more character.</summary>
        public TypingEffect(GTextField textField)
        {
            _textField = textField;
            _text = textField.text ?? string.Empty;
            _textField.text = string.Empty;
            _started = true;
        }

        /// <summary>Shows the next character; false once every character is shown.</summary>
        public bool Print()
        {
            if (!_started)
                return false;
            if (_printIndex >= _text.Length)
            {
                _started = false;
                return false;
            }
            _printIndex++;
            _textField.text = _text.Substring(0, _printIndex);
            return true;
        }

        /// <summary>Stops typing and shows the whole text.</summary>
        public void Cancel()
        {
            if (!_started)
                return;
            _started = false;
            _textField.text = _text;
        }
    }
}
