/*
 * Describes operators for a parser that builds LINQ expression trees. Each operator carries its
 * symbol, precedence, associativity, argument count and a delegate that produces the Expression
 * node. OpFuncServiceLocator maps each concrete operator class to the OpFuncDelegate registered
 * for it. OpFuncArgs groups the token queue, expression stack, current token, operator and
 * arguments into one object. OperatorCustomExpressions supplies node builders for member access,
 * string-aware addition and single-index array access. OperatorCollection stores operators by
 * symbol and remembers their first characters, so a caller can quickly rule out characters that
 * start no operator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using System.Linq.Expressions;
using System.Reflection;

namespace ExpressionEvaluator2
{
    #region Operators
    //Implementation of specialized operators (func's)

    internal abstract class Operator<T> : IOperator
    {
        /// <summary>
        /// The delegate's shape varies by subclass: binary operators take two operands, while
        /// method operators take a target, a member name and an argument list.
        /// </summary>
        public T func;
        public string value { get; set; }
        public int precedence { get; set; }
        public int arguments { get; set; }
        public bool leftassoc { get; set; }

        /// <summary>
        /// The base constructor never sets arguments. BinaryOperator sets it to 2, UnaryOperator
        /// and TypeOperator set it to 1, and MethodOperator leaves it at 0.
        /// </summary>
        public Operator(string value, int precedence, bool leftassoc, T func)
        {
            this.value = value;
            this.precedence = precedence;
            this.leftassoc = leftassoc;
            this.func = func;
        }
    }

    internal class MethodOperator : Operator<Func<Expression, string, List<Expression>, Expression>>
    {
        /// <summary>
        /// The delegate signature matches OperatorCustomExpressions.MemberAccess, which can
        /// therefore be passed directly as func.
        /// </summary>
        public MethodOperator(string value, int precedence, bool leftassoc, Func<Expression, string, List<Expression>, Expression> func)
            : base(value, precedence, leftassoc, func)
        {
        }
    }

    internal class BinaryOperator : Operator<Func<Expression, Expression, Expression>>
    {
        public BinaryOperator(string value, int precedence, bool leftassoc, Func<Expression, Expression, Expression> func)
            : base(value, precedence, leftassoc, func)
        {
            arguments = 2;
        }
    }

    internal class UnaryOperator : Operator<Func<Expression, UnaryExpression>>
    {
        public UnaryOperator(string value, int precedence, bool leftassoc, Func<Expression, UnaryExpression> func)
            : base(value, precedence, leftassoc, func)
        {
            arguments = 1;
        }
    }

    /// <summary>
    /// Unlike UnaryOperator, the delegate also receives a Type, as a cast or type test needs.
    /// </summary>
    internal class TypeOperator : Operator<Func<Expression, Type, UnaryExpression>>
    {
        public TypeOperator(string value, int precedence, bool leftassoc, Func<Expression, Type, UnaryExpression> func)
            : base(value, precedence, leftassoc, func)
        {
            arguments = 1;
        }
    }

    internal class OpFuncArgs
    {
        public Queue<Token> tempQueue;
        public Stack<Expression> exprStack;
        public Token t;
        public IOperator op;
        public List<Expression> args;
    }

    internal class OpFuncServiceLocator
    {
        /// <summary>
        /// The single instance is created once, when the class is first used, so the table is
        /// filled exactly once.
        /// </summary>
        static OpFuncServiceLocator instance = new OpFuncServiceLocator();
        Dictionary<Type, OpFuncDelegate> typeActions = new Dictionary<Type, OpFuncDelegate>();

        private OpFuncServiceLocator()
        {
            typeActions.Add(typeof(MethodOperator),
                                        new OpFuncDelegate(OpFuncServiceProviders.MethodOperatorFunc));
            typeActions.Add(typeof(TypeOperator),
                                        new OpFuncDelegate(OpFuncServiceProviders.TypeOperatorFunc));
            typeActions.Add(typeof(UnaryOperator),
                                        new OpFuncDelegate(OpFuncServiceProviders.UnaryOperatorFunc));
            typeActions.Add(typeof(BinaryOperator),
                                        new OpFuncDelegate(OpFuncServiceProviders.BinaryOperatorFunc));
        }

        public static OpFuncDelegate Resolve(Type type)
        {
            return instance.ResolveType(type);
        }

        OpFuncDelegate ResolveType(Type type)
        {
            // Lookup uses the exact runtime type. An unregistered type, including a subclass of a
            // registered operator class, throws KeyNotFoundException.
            return typeActions[type];
        }
    }

    /// <summary>
    /// Expression extensions
    /// </summary>
    internal class OperatorCustomExpressions
    {
        /// <summary>
        /// Generic method or property/field access given a target and a member name.
        /// Updated for method overload resolution.
        /// </summary>
        public static Expression MemberAccess(Expression le, string membername, List<Expression> args)
        {
            // The argument types are listed in call order, so GetMethod can choose the overload
            // whose parameters fit these types.
            List<Type> argTypes = new List<Type>();
            //convert args[] to types[]
            args.ForEach(x => argTypes.Add(x.Type));

            Expression target = null;
            Type targetType = null;
            //if le is a type, then target is null
            if (le.Type.Name == "RuntimeType")
            {
                targetType = (Type)((ConstantExpression)le).Value;
            }
            else
            {
                targetType = le.Type;
                target = le;
            }

            MethodInfo info = targetType.GetMethod(membername, argTypes.ToArray());
            if (info != null)
            {
                //Call method by Method info
                //convert args[] to the parameter type
                ParameterInfo[] pi = info.GetParameters();
                // Each argument is converted to its declared parameter type, because
                // Expression.Call requires every argument to fit its parameter.
                for (int i = 0; i < pi.Length; i++)
                    args[i] = TypeConversion.Convert(args[i], pi[i].ParameterType);
                return Expression.Call(target, info, args);
            }
            //if no methods, then it is field or property access                        
            Expression retExpr = null;
            // When no method matches, a public property is preferred over a field of the same
            // name.
            PropertyInfo pinfo = targetType.GetProperty(membername);
            if (pinfo != null)
            {
                retExpr = Expression.Property(target, pinfo);
            }
            else
            {
                FieldInfo finfo = targetType.GetField(membername);
                if (finfo != null)
                    retExpr = Expression.Field(target, finfo);
            }
            // Remaining arguments index into the member's value. For example, a string[] property
            // with one int argument becomes an element access. Expression.ArrayAccess throws
            // ArgumentException if the member is not an array.
            if (retExpr != null)
            {
                //Call property with array return type
                if (args.Count > 0)
                {                    
                    return Expression.ArrayAccess(retExpr, args);
                }
                else
                {                    
                    return retExpr;
                }
            }
            // This exception is raised when neither a method, a property nor a field matches.
            throw new Exception(string.Format("Member not found: {0}.{1}", le.Type.Name, membername));
        }

        //prevents cannot apply binary operation '+' to string issue
        //really just a string format option locally within enhanced expressions
        public static Expression Add(Expression le, Expression re)
        {
            // Only string plus string becomes String.Concat(string, string). Mixed types such as
            // string and int go to Expression.Add, which throws InvalidOperationException when the
            // types define no addition.
            if (le.Type == typeof(string) && re.Type == typeof(string)) 
            {
                return Expression.Add(le, re, typeof(string).GetMethod("Concat", new Type[] {typeof(string), typeof(string)})); 
            }
            return Expression.Add(le, re);                        
        }

        /// <summary>
        /// The single index is wrapped in the list form that Expression.ArrayAccess takes, giving
        /// arr[i].
        /// </summary>
        public static Expression ArrayAccess(Expression le, Expression re)
        {
            List<Expression> args = new List<Expression>();
            args.Add(re);
            return Expression.ArrayAccess(le, args);            
        }
    }

    //Custom Dictionary class to resolve operators with multiple characters
    //implements lookup list to cut back search area when matching operator
    //according to <firstChar, op>
    internal class OperatorCollection : Dictionary<string, IOperator>
    {
        #region private variables
        List<char> firstlookup = new List<char>();
        #endregion

        public new void Add(string key, IOperator op)
        {
            // The first character is recorded for every symbol, e.g. '<' for both "<" and "<=". An
            // empty key throws IndexOutOfRangeException. Because this method hides Dictionary.Add
            // with new, calls made through a Dictionary-typed reference skip this bookkeeping.
            this.firstlookup.Add(key[0]);
            base.Add(key, op);
        }

        //used to test if operator could be in the list
        public bool ContainsFirstKey(char key)
        {
            // This is a linear search. A true result only means some symbol starts with this
            // character, so the caller must still match the full symbol.
            return this.firstlookup.Contains(key);
        }
    }
    #endregion
}
