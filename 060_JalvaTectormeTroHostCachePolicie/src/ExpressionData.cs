/*
 * Describes one item of a flattened boolean expression, as told by Type: either a result (Value 1
 * or 0, as ExpressionManager stores it) or an operator (Value holds an ExpressionOperator code).
 */
namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class ExpressionData
    {

        public enum ExpressionOperator
        {
            OPERATOR_AND = 1,
            OPERATOR_OR = 2
        }

        public enum ExpressionValueType
        {
            TYPE_RESULT = 1,
            TYPE_OPERATOR = 2
        }

        public ExpressionData(ExpressionValueType _type, int _value)
        {
            Type = _type;
            Value = _value;
        }

        public ExpressionValueType Type { get; set; }

        public int Value { get; set; }
    }
}
