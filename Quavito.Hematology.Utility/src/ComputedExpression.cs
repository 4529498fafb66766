namespace Quavito.Hematology.Utility
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Text;

    using Quavito.Hematology.Logger;

    /// <summary>
    /// The expression.
    /// </summary>
    public class ComputedExpression : ICloneable, IEquatable<ComputedExpression>, IEnumerable<IComputeElement>
    {
        #region Fields

        /// <summary>
        /// The sequence contain the elements.
        /// </summary>
        private List<IComputeElement> sequence = new List<IComputeElement>();

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ComputedExpression"/> class.
        /// </summary>
        public ComputedExpression()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComputedExpression"/> class.
        /// </summary>
        /// <param name="srcElements">The SRC elements.</param>
        public ComputedExpression(IList<IComputeElement> srcElements)
        {
            if (null == srcElements)
            {
                throw new ArgumentNullException("srcElements");
            }

            foreach (var item in srcElements)
            {
                // Elements are cloned as given, without the CanAdd checks that Add applies, so
                // this constructor can hold a sequence Add would refuse.
                this.sequence.Add((IComputeElement)item.Clone());
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ComputedExpression"/> class.
        /// </summary>
        /// <param name="src">The SRC.</param>
        public ComputedExpression(ComputedExpression src)
        {
            if (null == src)
            {
                throw new ArgumentNullException("src");
            }

            this.sequence.Clear();
            this.sequence.Capacity = src.sequence.Capacity;
            foreach (var item in src.sequence)
            {
                this.sequence.Add((IComputeElement)item.Clone());
            }
        }

        #region == Properties ==

        /// <summary>
        /// Gets the regular expression.
        /// </summary>
        public static string RegexMatch
        {
            get
            {
                // Encode writes only hex digits, the "0"/"1" tags, '@' and spaces; constants are
                // hex-encoded so any text they hold stays inside this set.
                return "[ 0-9A-F@]+";
            }
        }

        /// <summary>
        /// Gets the separator(" ").
        /// </summary>
        public static string StoreSqit
        {
            get
            {
                // Encode puts the same single space between tokens.
                return " ";
            }
        }

        /// <summary>
        /// Gets the count.
        /// </summary>
        public int Count
        {
            get
            {
                return this.sequence.Count;
            }
        }

        /// <summary>
        /// Gets the store value.
        /// </summary>
        public string StoreValue
        {
            get
            {
                // Re-encoded on every read; an empty expression gives the empty string.
                return this.Encode();
            }
        }

        /// <summary>
        /// Indexer for this class;
        /// </summary>
        /// <value>The element at the specified index.</value>
        public IComputeElement this[int index]
        {
            get
            {
                return this.sequence[index];
            }
        }
        #endregion

        #region == Functions ==

        /// <summary>
        /// Encode16s the code.
        /// </summary>
        /// <param name="src">The SRC.</param>
        public static string Encode16Code(string src)
        {
            // Null or empty input comes back unchanged.
            if (string.IsNullOrEmpty(src))
            {
                return src;
            }

            string fmt = "{0:X2}";
            StringBuilder retStr = new StringBuilder();
            // Each UTF-8 byte becomes two uppercase hex digits: "(" gives "28", "+2" gives "2B32",
            // and the two-byte "é" gives "C3A9".
            byte[] uft8Code = Encoding.UTF8.GetBytes(src);

            foreach (byte ch in uft8Code)
            {
                retStr.AppendFormat(CultureInfo.InvariantCulture, fmt, ch);
            }

            return retStr.ToString();
        }

        /// <summary>
        /// Decode16s the code.
        /// </summary>
        /// <param name="codeStr">The code STR.</param>
        /// <param name="desStr">The des STR.</param>
        /// <returns>true or false</returns>
        public static bool Decode16Code(string codeStr, out string desStr)
        {
            // desStr is empty on every false return; odd-length or non-hex input fails in
            // TryToByte.
            desStr = string.Empty;

            // 输入验证
            if (string.IsNullOrEmpty(codeStr))
            {
                return false;
            }

            try
            {
                byte[] uft8Code = null;
                if (!TryToByte(codeStr, out uft8Code))
                {
                    return false;
                }

                // UTF8.GetString replaces invalid byte sequences rather than throwing, so
                // well-formed hex that is not valid UTF-8 still returns true.
                desStr = Encoding.UTF8.GetString(uft8Code);
                return true;
            }
            catch (ArgumentException exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
            }
            catch (FormatException exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
            }
            catch (OverflowException exp)
            {
                GenericLogger<ExceptionLogger>.RecordInfo(exp);
            }

            // 记录一下转换格式错误
            GenericLogger<TraceLogger>.RecordInfo("Decode16Code: codeStr={0}, desStr={1}", codeStr, desStr);

            return false;
        }

        #endregion

        #region == IEquatable<ComputedExpression> ==

        /// <summary>
        /// Implements the operator ==.
        /// </summary>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator ==(ComputedExpression obj1, ComputedExpression obj2)
        {
            if (object.ReferenceEquals(obj1, obj2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (object.ReferenceEquals(obj1, null))
            {
                return false;
            }

            // obj2 may be null here; Equals(ComputedExpression) returns false for it.
            return obj1.Equals(obj2);
        }

        /// <summary>
        /// Implements the operator !=.
        /// </summary>
        /// <param name="obj1">The obj1.</param>
        /// <param name="obj2">The obj2.</param>
        /// <returns>The result of the operator.</returns>
        public static bool operator !=(ComputedExpression obj1, ComputedExpression obj2)
        {
            return !(obj1 == obj2);
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object"/>, is equal to this instance.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns>
        /// <c>true</c> if the specified <see cref="System.Object"/> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            return Equals(obj as ComputedExpression);
        }

        /// <summary>
        /// Indicates whether the current object is equal to another object of the same type.
        /// </summary>
        /// <param name="other">An object to compare with this object.</param>
        /// <returns>
        /// true if the current object is equal to the <paramref name="other"/> parameter; otherwise, false.
        /// </returns>
        public bool Equals(ComputedExpression other)
        {
            if (object.ReferenceEquals(other, null))
            {
                return false;
            }

            return CollectionAdditory.OrderedEquals(this.sequence, other.sequence);
        }

        #endregion

        #region === Methods ==

        /// <summary>
        /// Append a single translate unit.
        /// </summary>
        /// <param name="element">The element. Should not be null.</param>
        public void Add(IComputeElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            } 

            // With no previous element, ComputeConstElement.Empty is passed to CanAdd as the
            // predecessor.
            IComputeElement preValue = this.sequence.Count <= 0 ? ComputeConstElement.Empty : this.sequence[this.Count - 1];
            // A rejected element is dropped silently: no exception, and Count does not change.
            if (CanAdd(preValue, element))
            {
                // A clone is stored so later changes to the caller's element do not reach this
                // expression.
                this.sequence.Add((IComputeElement)element.Clone());
            }
        }

        /// <summary>
        /// Add the items of the other ConsumeVariableExpression onto the end of this instance.
        /// </summary>
        /// <param name="other">The other instance can may be null.</param>
        public void Add(ComputedExpression other)
        {
            if ((null == other) || (other.Count <= 0))
            {
                return;
            }

            IComputeElement curValue = other[0];
            IComputeElement preValue = this.sequence.Count <= 0 ? ComputeConstElement.Empty : this.sequence[this.Count - 1];
            // Only the first element of other is checked against this expression's last one. The
            // rest are copied unchecked, and if the check fails nothing is copied.
            if (CanAdd(preValue, curValue))
            {
                foreach (var item in other.sequence)
                {
                    this.sequence.Add((IComputeElement)item.Clone());
                }
            }
        }

        /// <summary>
        /// Removes the last item in the sequence.
        /// </summary>
        /// <returns>The removed item.</returns>
        public IComputeElement Pop()
        {
            // On an empty expression the index is -1 and List throws ArgumentOutOfRangeException.
            IComputeElement popItem = this.sequence[this.sequence.Count - 1];
            this.sequence.RemoveAt(this.sequence.Count - 1);
            return popItem;
        }

        /// <summary>
        /// Removes a range of elements from this element.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="count">The count.</param>
        public void RemoveRange(int index, int count)
        {
            this.sequence.RemoveRange(index, count);
        }

        /// <summary>
        /// Removes all items from this instance.
        /// </summary>
        public void Clear()
        {
            this.sequence.Clear();
        }

        /// <summary>
        /// Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            return this.sequence.Count;
        }

        #endregion
        #region == ICloneable ==

        /// <summary>
        /// Clone this instance.
        /// </summary>
        /// <returns>A copy of this instance.</returns>
        public object Clone()
        {
            ComputedExpression retItem = new ComputedExpression(this);
            return retItem;
        }

        #endregion

        /// <summary>
        /// Decodes the specified store value.
        /// </summary>
        /// <typeparam name="T">The variable element type.</typeparam>
        /// <param name="storeValue">The store value.</param>
        /// <param name="templet">The templet.</param>
        /// <returns>true or false.</returns>
        public bool Decode<T>(string storeValue, T templet) where T : ComputeVariableElement    
        {
            // The expression is cleared first, so a false return leaves in place the tokens
            // decoded before the failing one.
            this.Clear();

            // 保证旧版本的编码兼容
            if (string.IsNullOrEmpty(storeValue))
            {
                // An empty stored value decodes to an empty expression and counts as success.
                return true;
            }

            // After Clear, StoreValue is the empty string, so the separator array is empty and
            // String.Split breaks on white-space; empty entries from repeated spaces are dropped.
            string[] retArray = storeValue.Split(this.StoreValue.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
            if ((null == retArray) || (retArray.Length <= 0))
            {
                return false;
            }

            foreach (string item in retArray)
            {
                IComputeElement element = null;
                string curValue = item.Trim();
                if (string.IsNullOrEmpty(curValue))
                {
                    continue;
                }

                // A token must split into exactly a tag and a payload: "0@" or "A@B@C" fails.
                string[] dataArray = curValue.Split("@".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                if ((null == dataArray) || (dataArray.Length != 2))
                {
                    return false;
                }

                if (dataArray[0] == "1")
                {
                    // Variables come from a clone of templet, so decoded variables take templet's
                    // concrete type.
                    element = (IComputeElement)templet.Clone();
                    element.StoreValue = dataArray[1];
                }
                else if ((dataArray[0] == "0") && Decode16Code(dataArray[1], out curValue))
                {
                    // Decode16Code has already turned the payload back into text, e.g. "2B32" into
                    // "+2".
                    element = ComputeConstElement.Empty;
                    element.StoreValue = curValue;
                }

                // An unknown tag, bad hex, or an element still reporting IsEmpty ends decoding
                // with false.
                if ((null == element) || (element.IsEmpty))
                {
                    return false;
                }

                // Add can still skip the element if CanAdd rejects it, and Decode still returns
                // true.
                this.Add(element);
            }

            return true;
        }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            StringBuilder retStr = new StringBuilder();
            foreach (var item in sequence)
            {
                string curStr = item.ToString();
                // Non-bracket operators are padded with a space on both sides; brackets, variables
                // and other constants are joined directly.
                if (ExpressionComputer.IsValidOpt(curStr) && !ExpressionComputer.IsBracketOpt(curStr))
                {
                    retStr.AppendFormat(" {0} ", curStr);
                }
                else
                {
                    retStr.Append(curStr);
                }
            }

            // Two padded operators in a row meet as two spaces, which this folds to one; Trim
            // drops the padding at the ends.
            retStr.Replace("  ", " ");
            return retStr.ToString().Trim();
        }

        #region == Private Functions == 

        /// <summary>
        /// CanAdds the specified pre value.
        /// </summary>
        /// <param name="preValue">The pre value.</param>
        /// <param name="curValue">The cur value.</param>
        /// <returns>true or false.</returns>
        private static bool CanAdd(IComputeElement preValue, IComputeElement curValue)
        {
            // A constant with blank text is never added.
            if (!curValue.IsVariable && string.IsNullOrEmpty(curValue.CalcValue.ToString().Trim()))
            {
                return false;
            }

            // Variables contribute no text; a constant's trimmed CalcValue is what IsValidOpt
            // tests.
            string preStr = preValue.IsVariable ? string.Empty : preValue.CalcValue.ToString().Trim();
            // preIsOpt is true for a variable or for any constant IsValidOpt rejects, i.e. an
            // operand; curIsOpt follows the same rule.
            bool preIsOpt = preValue.IsVariable || !ExpressionComputer.IsValidOpt(preStr);
            // Only a constant with blank text counts as empty.
            bool preIsEmpty = (!preValue.IsVariable) && string.IsNullOrEmpty(preStr);

            string curStr = curValue.IsVariable ? string.Empty : curValue.CalcValue.ToString().Trim();
            bool curIsOpt = curValue.IsVariable || !ExpressionComputer.IsValidOpt(curStr);

            if (preIsEmpty)
            {
                // At the start only an operand or "(" is accepted.
                return curIsOpt || (curStr == "(");
            }

            bool preIsLeftBracket = preStr == "(";
            bool preIsRightBracket = preStr == ")";

            bool curIsLeftBracket = curStr == "(";
            bool curIsRightBracket = curStr == ")";

            // Branches are taken in order, so "(" and ")" reach their own tests only when
            // IsValidOpt accepts them; otherwise they count as operands here.
            if (preIsOpt || preIsRightBracket)
            {
                // After an operand or ")", only ")" or an operator other than "(" may follow; two
                // operands in a row are refused.
                return curIsRightBracket || (!curIsLeftBracket && !curIsOpt);
            }
            else if (preIsLeftBracket)
            {
                // Pre == "(" and Cur must be Variable or "("
                return (curIsOpt || curIsLeftBracket) ? true : curIsRightBracket;
            }
            else
            {
                // Here the previous element is an operator: any operand may follow, but of the
                // operators only "(".
                if (!curIsOpt)
                {
                    return curIsLeftBracket;
                }

                return true;
            }
        }

        /// <summary>
        /// Encodes this instance.
        /// </summary>
        /// <returns>The encoded string.</returns>
        private string Encode()
        {
            StringBuilder retStr = new StringBuilder();
            if (this.sequence.Count == 0)
            {
                return string.Empty;
            }

            foreach (var item in this.sequence)
            {
                if (!item.IsVariable)
                {
                    // Constants are tagged "0" and hex-encoded; variables are tagged "1" and
                    // stored raw. Variable X followed by "+" and "2" gives "1@X 0@2B 0@32", X
                    // being that variable's StoreValue.
                    retStr.AppendFormat("0@{0} ", Encode16Code(item.StoreValue));
                }
                else
                {
                    retStr.AppendFormat("1@{0} ", item.StoreValue);
                }
            }

            return retStr.ToString().Trim();
        }

        /// <summary>
        /// Converts to byte.
        /// </summary>
        /// <param name="srcvalue">The srcvalue.</param>
        /// <param name="uft8Code">The UFT8 code.</param>
        /// <returns>true if the conversion succeeded; otherwise, false.</returns>
        private static bool TryToByte(string srcvalue, out byte[] uft8Code)
        {
            // Callers pass non-null text; Decode16Code rejects null and empty before calling.
            uft8Code = null;

            // 输入验证
            if ((srcvalue.Length % 2) != 0)
            {
                // Each byte takes two hex digits, so odd lengths are refused: "2B3" fails, "2B32"
                // gives bytes 0x2B and 0x32.
                return false;
            }

            byte forValue = 0;
            int index = 0;
            int length = (srcvalue.Length / 2);
            uft8Code = new byte[length];

            while (length > index)
            {
                // HexNumber also accepts lowercase, so "2b" parses like "2B". On a bad pair the
                // array is left partly filled, but false is returned.
                if (!byte.TryParse(
                     srcvalue.Substring(index * 2, 2), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out forValue))
                {
                    return false;
                }

                uft8Code[index] = forValue;
                index++;
            }

            return true;
        }

        #endregion

        #region == IEnumerable<IComputeElement> ==

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.</returns>
        public IEnumerator<IComputeElement> GetEnumerator()
        {
            return this.sequence.GetEnumerator();
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.sequence.GetEnumerator();
        }

        #endregion
    }
}
