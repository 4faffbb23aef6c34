/*
 * Evaluates a chain of boolean results joined by And and Or, built up by calls in order and
 * reduced by Process. The list alternates result and operator items, so First must come before any
 * And or Or to give the first operator a left operand. Process reduces every OR pair before any
 * AND pair, so OR binds tighter than AND here.
 */
using System.Collections.Generic;

namespace JalvaTec.tormeTro.Host.Cache.Policies.Business
{
    public class ExpressionManager
    {
        private List<ExpressionData> expressionList;

        public ExpressionManager()
        {
           expressionList = new List<ExpressionData>();
        }

        public void First(bool result)
        {
            expressionList.Add(new ExpressionData(ExpressionData.ExpressionValueType.TYPE_RESULT, (result) ? 1 : 0));
        }

        public void And(bool result)
        {
            expressionList.Add(new ExpressionData(ExpressionData.ExpressionValueType.TYPE_OPERATOR, (int)ExpressionData.ExpressionOperator.OPERATOR_AND));
            expressionList.Add(new ExpressionData(ExpressionData.ExpressionValueType.TYPE_RESULT, (result) ? 1 : 0));
        }

        public void Or(bool result)
        {
            expressionList.Add(new ExpressionData(ExpressionData.ExpressionValueType.TYPE_OPERATOR, (int)ExpressionData.ExpressionOperator.OPERATOR_OR));
            expressionList.Add(new ExpressionData(ExpressionData.ExpressionValueType.TYPE_RESULT, (result) ? 1 : 0));
        }

        /// <summary>
        /// An empty chain counts as true. For example, First(true), And(false), Or(true) stores 1
        /// AND 0 OR 1; the OR pass makes 1 AND 1 and the AND pass leaves 1, so the result is true.
        /// </summary>
        public bool Process()
        {
            if(expressionList.Count == 0)
                return true;

            Process(ExpressionData.ExpressionOperator.OPERATOR_OR);
            Process(ExpressionData.ExpressionOperator.OPERATOR_AND);

            return ((expressionList.Count == 1) && (expressionList[0].Value == 1));
        }

        private bool Process(ExpressionData.ExpressionOperator operatorType)
        {
            var processed = false;

            // Each matching operator and its two neighbours are replaced by one result item, and i
            // steps back so the loop next looks at the operator that followed. The recursive call
            // repeats the pass until no matching operator remains.
            for(int i = 0; i < expressionList.Count; i++)
            {
                var objTemp = expressionList[i];
                if ((objTemp.Type == ExpressionData.ExpressionValueType.TYPE_OPERATOR) &&
                    (objTemp.Value == (int)operatorType))
                {
                    processed = true;

                    var objFirst = expressionList[i - 1];
                    var objLast = expressionList[i + 1];

                    var result = ProcessClause(objFirst, objLast, operatorType);
                    var objData = new ExpressionData(ExpressionData.ExpressionValueType.TYPE_RESULT, ((result) ? 1 : 0));

                    expressionList.RemoveRange(i - 1, 3);
                    expressionList.Insert(i - 1, objData);
                    i--;
                }
            }

            if(processed)
                Process(operatorType);

            return true;
        }

        /// <summary>
        /// An operand counts as true when its Value equals TYPE_RESULT, whose code is 1, the same
        /// number stored for a true result.
        /// </summary>
        private bool ProcessClause(ExpressionData objFirst, ExpressionData objLast, ExpressionData.ExpressionOperator operatorType)
        {
            switch(operatorType)
            {
                case ExpressionData.ExpressionOperator.OPERATOR_AND:
                    return ((objFirst.Value == (int)ExpressionData.ExpressionValueType.TYPE_RESULT) && 
                        (objLast.Value == (int)ExpressionData.ExpressionValueType.TYPE_RESULT));
                case ExpressionData.ExpressionOperator.OPERATOR_OR:
                    return ((objFirst.Value == (int)ExpressionData.ExpressionValueType.TYPE_RESULT) || 
                        (objLast.Value == (int)ExpressionData.ExpressionValueType.TYPE_RESULT));
                default:
                    return false;
            }
        }
    }
}
