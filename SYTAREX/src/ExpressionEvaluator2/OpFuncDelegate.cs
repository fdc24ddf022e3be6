/*
 * Signature for functions that turn an OpFuncArgs value into a LINQ Expression node.
 */
using System.Linq.Expressions;

namespace ExpressionEvaluator2
{
    internal delegate Expression OpFuncDelegate(OpFuncArgs args);
}
