// Stand-in for the StringOperationUtil library (string building without garbage), which is not available here.
using System.Text;

namespace StringOperationUtil
{
    public class OptimizedStringOperation
    {
        readonly StringBuilder builder = new StringBuilder();

        /// <summary>A new, empty operation to append to.</summary>
        public static OptimizedStringOperation i => new OptimizedStringOperation();

        public static OptimizedStringOperation operator +(OptimizedStringOperation op, string value)
        {
            op.builder.Append(value);
            return op;
        }

        public static implicit operator string(OptimizedStringOperation op) => op.builder.ToString();
        public override string ToString() => builder.ToString();
    }
}
