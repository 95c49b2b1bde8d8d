// Stand-in for UnityEngine.UI.InputField (Unity UI): an editable text field. While focused it
// takes the keys and typed text of each frame (handed over by the EventSystem); Return ends a
// single-line edit, Escape cancels it, and deactivation reports the text through onEndEdit.
using System.Text;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class InputField : Selectable, IPointerClickHandler
    {
        public enum ContentType
        {
            Standard,
            Alphanumeric,
            IntegerNumber,
            DecimalNumber,
            Name,
            EmailAddress,
            Password,
            Pin,
            Custom,
        }

        public enum InputType
        {
            Standard,
            Password,
        }

        public enum LineType
        {
            SingleLine,
            MultiLineNewline,
        }

        public delegate char OnValidateInput(string text, int charIndex, char addedChar);

        public class SubmitEvent : UnityEvent<string>
        {
        }

        public class OnChangeEvent : UnityEvent<string>
        {
        }

        private string m_Text = string.Empty;
        [System.NonSerialized]
        private string m_OriginalText = string.Empty;
        private int m_CharacterLimit;
        private ContentType m_ContentType = ContentType.Standard;
        private InputType m_InputType = InputType.Standard;
        private LineType m_LineType = LineType.SingleLine;
        private int m_CaretPosition;
        private int m_CaretSelectPosition;
        [System.NonSerialized]
        private bool m_AllowInput;
        [System.NonSerialized]
        private bool m_ShouldActivateNextUpdate;
        [System.NonSerialized]
        private bool m_WasCanceled;

        public SubmitEvent onEndEdit { get; } = new SubmitEvent();

        public OnChangeEvent onValueChanged { get; } = new OnChangeEvent();

        /// <summary>
        /// When set, every added character goes through it; a returned '\0' drops the character.
        /// </summary>
        public OnValidateInput onValidateInput { get; set; }

        /// <summary>
        /// The field's text; a password field keeps the plain characters here too. Setting it
        /// applies the line type, the content type's character rules and the character limit,
        /// and fires onValueChanged when the text changes.
        /// </summary>
        public string text
        {
            get { return m_Text; }
            set { SetText(value); }
        }

        /// <summary>
        /// The most characters the field takes; 0 means no limit.
        /// </summary>
        public int characterLimit
        {
            get { return m_CharacterLimit; }
            set
            {
                m_CharacterLimit = value < 0 ? 0 : value;
                if (m_CharacterLimit > 0 && m_Text.Length > m_CharacterLimit)
                {
                    SetText(m_Text.Substring(0, m_CharacterLimit));
                }
            }
        }

        /// <summary>
        /// Setting a content type other than Custom also sets the input and line types it implies.
        /// </summary>
        public ContentType contentType
        {
            get { return m_ContentType; }
            set
            {
                m_ContentType = value;
                switch (value)
                {
                    case ContentType.Standard:
                        m_InputType = InputType.Standard;
                        break;
                    case ContentType.Password:
                    case ContentType.Pin:
                        m_InputType = InputType.Password;
                        m_LineType = LineType.SingleLine;
                        break;
                    case ContentType.Custom:
                        break;
                    default:
                        m_InputType = InputType.Standard;
                        m_LineType = LineType.SingleLine;
                        break;
                }
            }
        }

        /// <summary>
        /// Setting the input type makes the content type Custom.
        /// </summary>
        public InputType inputType
        {
            get { return m_InputType; }
            set
            {
                if (m_InputType == value)
                {
                    return;
                }
                m_InputType = value;
                m_ContentType = ContentType.Custom;
            }
        }

        /// <summary>
        /// Setting the line type makes a content type other than Standard Custom.
        /// </summary>
        public LineType lineType
        {
            get { return m_LineType; }
            set
            {
                if (m_LineType == value)
                {
                    return;
                }
                m_LineType = value;
                if (m_ContentType != ContentType.Standard)
                {
                    m_ContentType = ContentType.Custom;
                }
            }
        }

        /// <summary>
        /// The caret index; setting it also collapses the selection there.
        /// </summary>
        public int caretPosition
        {
            get { return m_CaretSelectPosition; }
            set
            {
                selectionAnchorPosition = value;
                selectionFocusPosition = value;
            }
        }

        /// <summary>
        /// The fixed end of the selection.
        /// </summary>
        public int selectionAnchorPosition
        {
            get { return m_CaretPosition; }
            set { m_CaretPosition = ClampPos(value); }
        }

        /// <summary>
        /// The moving end of the selection, where the caret is.
        /// </summary>
        public int selectionFocusPosition
        {
            get { return m_CaretSelectPosition; }
            set { m_CaretSelectPosition = ClampPos(value); }
        }

        public bool isFocused
        {
            get { return m_AllowInput; }
        }

        private int ClampPos(int pos)
        {
            return pos < 0 ? 0 : (pos > m_Text.Length ? m_Text.Length : pos);
        }

        private void SetText(string value)
        {
            value = value ?? string.Empty;
            if (m_Text == value)
            {
                return;
            }
            value = value.Replace("\0", string.Empty);
            if (m_LineType == LineType.SingleLine)
            {
                value = value.Replace("\n", string.Empty).Replace("\t", string.Empty);
            }
            if (onValidateInput != null || CharacterRule() != ContentType.Standard)
            {
                var sb = new StringBuilder();
                foreach (char added in value)
                {
                    char c = onValidateInput != null ? onValidateInput(sb.ToString(), sb.Length, added) : Validate(sb.ToString(), sb.Length, added);
                    if (c != '\0')
                    {
                        sb.Append(c);
                    }
                }
                value = sb.ToString();
            }
            m_Text = m_CharacterLimit > 0 && value.Length > m_CharacterLimit ? value.Substring(0, m_CharacterLimit) : value;
            m_CaretPosition = ClampPos(m_CaretPosition);
            m_CaretSelectPosition = ClampPos(m_CaretSelectPosition);
            onValueChanged.Invoke(m_Text);
        }

        /// <summary>
        /// The content type whose character rule applies (Standard for no rule).
        /// </summary>
        private ContentType CharacterRule()
        {
            switch (m_ContentType)
            {
                case ContentType.IntegerNumber:
                case ContentType.DecimalNumber:
                case ContentType.Alphanumeric:
                    return m_ContentType;
                case ContentType.Pin:
                    return ContentType.IntegerNumber;
                default:
                    return ContentType.Standard;
            }
        }

        /// <summary>
        /// Applies the content type's character rule to a character added at pos: digits (and a
        /// leading '-') for numbers, one '.' for decimals, ASCII letters and digits for
        /// alphanumeric. Returns '\0' for a refused character.
        /// </summary>
        private char Validate(string text, int pos, char ch)
        {
            switch (CharacterRule())
            {
                case ContentType.IntegerNumber:
                case ContentType.DecimalNumber:
                    if (ch >= '0' && ch <= '9')
                    {
                        return ch;
                    }
                    if (ch == '-' && pos == 0 && !text.Contains("-") && m_ContentType != ContentType.Pin)
                    {
                        return ch;
                    }
                    if (ch == '.' && CharacterRule() == ContentType.DecimalNumber && !text.Contains("."))
                    {
                        return ch;
                    }
                    return '\0';
                case ContentType.Alphanumeric:
                    return (ch >= '0' && ch <= '9') || (ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z') ? ch : '\0';
                default:
                    return ch;
            }
        }

        /// <summary>
        /// Asks for focus; the field becomes focused (and selected) at the end of this frame, so
        /// it takes keys from the next frame on. The caret goes to the end of the text.
        /// </summary>
        public void ActivateInputField()
        {
            if (!IsActive() || !IsInteractable())
            {
                return;
            }
            m_ShouldActivateNextUpdate = true;
        }

        private void ActivateInputFieldInternal()
        {
            if (EventSystem.current.currentSelectedGameObject != gameObject)
            {
                EventSystem.current.SetSelectedGameObject(gameObject);
            }
            m_AllowInput = true;
            m_WasCanceled = false;
            m_OriginalText = m_Text;
            caretPosition = m_Text.Length;
        }

        /// <summary>
        /// Ends editing: a cancelled edit gets back the text it started with, then onEndEdit
        /// reports the text. The selection stays on the field.
        /// </summary>
        public void DeactivateInputField()
        {
            m_ShouldActivateNextUpdate = false;
            if (!m_AllowInput)
            {
                return;
            }
            m_AllowInput = false;
            if (m_WasCanceled)
            {
                SetText(m_OriginalText);
            }
            onEndEdit.Invoke(m_Text);
        }

        protected virtual void LateUpdate()
        {
            if (m_ShouldActivateNextUpdate)
            {
                m_ShouldActivateNextUpdate = false;
                if (!m_AllowInput)
                {
                    ActivateInputFieldInternal();
                }
            }
        }

        /// <summary>
        /// Edits the text by this frame's keys: Escape cancels, Return ends a single-line edit
        /// (a new-line field takes a line break), Backspace and Delete remove, Left/Right/Home/End
        /// move the caret (with Shift they extend the selection), and Input.inputString's
        /// printable characters are typed at the caret.
        /// </summary>
        internal void ProcessKeys()
        {
            bool shift = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift);
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                m_WasCanceled = true;
                DeactivateInputField();
                return;
            }
            if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
            {
                if (m_LineType != LineType.MultiLineNewline)
                {
                    DeactivateInputField();
                    return;
                }
                Append('\n');
            }
            if (Input.GetKeyDown(KeyCode.Backspace))
            {
                if (!DeleteSelection() && m_CaretSelectPosition > 0)
                {
                    RemoveAt(m_CaretSelectPosition - 1);
                }
            }
            if (Input.GetKeyDown(KeyCode.Delete))
            {
                if (!DeleteSelection() && m_CaretSelectPosition < m_Text.Length)
                {
                    RemoveAt(m_CaretSelectPosition);
                }
            }
            if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                MoveCaret(m_CaretSelectPosition - 1, shift);
            }
            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                MoveCaret(m_CaretSelectPosition + 1, shift);
            }
            if (Input.GetKeyDown(KeyCode.Home))
            {
                MoveCaret(0, shift);
            }
            if (Input.GetKeyDown(KeyCode.End))
            {
                MoveCaret(m_Text.Length, shift);
            }
            foreach (char c in Input.inputString)
            {
                if (!char.IsControl(c))
                {
                    Append(c);
                }
            }
        }

        private void MoveCaret(int pos, bool extendSelection)
        {
            selectionFocusPosition = pos;
            if (!extendSelection)
            {
                selectionAnchorPosition = pos;
            }
        }

        private bool DeleteSelection()
        {
            if (m_CaretPosition == m_CaretSelectPosition)
            {
                return false;
            }
            int start = System.Math.Min(m_CaretPosition, m_CaretSelectPosition);
            int end = System.Math.Max(m_CaretPosition, m_CaretSelectPosition);
            m_Text = m_Text.Remove(start, end - start);
            caretPosition = start;
            onValueChanged.Invoke(m_Text);
            return true;
        }

        private void RemoveAt(int index)
        {
            m_Text = m_Text.Remove(index, 1);
            caretPosition = index;
            onValueChanged.Invoke(m_Text);
        }

        /// <summary>
        /// Types one character at the caret (over the selection), if the limit and the character
        /// rules allow it.
        /// </summary>
        private void Append(char input)
        {
            int start = System.Math.Min(m_CaretPosition, m_CaretSelectPosition);
            int end = System.Math.Max(m_CaretPosition, m_CaretSelectPosition);
            if (m_CharacterLimit > 0 && m_Text.Length - (end - start) >= m_CharacterLimit)
            {
                return;
            }
            char c = onValidateInput != null ? onValidateInput(m_Text, start, input) : Validate(m_Text, start, input);
            if (c == '\0')
            {
                return;
            }
            m_Text = m_Text.Remove(start, end - start).Insert(start, c.ToString());
            caretPosition = start + 1;
            onValueChanged.Invoke(m_Text);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            ActivateInputField();
        }

        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            base.OnDeselect(eventData);
        }

        protected override void OnDisable()
        {
            DeactivateInputField();
            base.OnDisable();
        }
    }
}
