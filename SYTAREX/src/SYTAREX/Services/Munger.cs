/*
 * Reads and writes values along a dotted member path such as "Order.Customer.Name" on any object,
 * using reflection. Each segment is tried first as a public or non-public instance field, property
 * or parameterless method. If that fails, it is tried as a string key to the object's public
 * "Item" indexer. GetValue walks every segment. SetValue walks all but the last, then sets the
 * last one as a field or property, through a one-argument method, or through the indexer.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace SYTAREX.Services
{
    public static class Munger
    {
        public static object GetValue(Object target, string aspectName)
        {
            if (string.IsNullOrEmpty(aspectName))
                return null;

            var names = new List<string>();
            // Splitting on '.' means "Rows.Name" looks for a member "Rows" and then a member
            // "Name". A segment with no such member falls back to the indexer with that text as
            // its key.
            names = new List<string>(aspectName.Split('.'));
            
            foreach (string name in names)
            {
                // A null part-way along ends the walk with null. For example, "Owner.Name" with a
                // null Owner yields null rather than throwing.
                if (target == null)
                    break;
                try
                {
                    BindingFlags flags = BindingFlags.Instance |
                                                                BindingFlags.Public |
                                                                BindingFlags.NonPublic | BindingFlags.InvokeMethod |
                                                                BindingFlags.GetField |
                                                                BindingFlags.GetProperty;

                    // The combined flags let InvokeMember match a field, a property or a
                    // parameterless method by this name. Static members are not considered.
                    target = target.GetType().InvokeMember(name, flags, null, target, null);
                }
                catch (MissingMethodException)
                {
                    try
                    {
                        // The key passed is always the segment string, so only indexers that
                        // accept a string, such as a DataRow's column indexer, can match.
                        target = target.GetType().InvokeMember("Item", BindingFlags.Instance |
                                                                       BindingFlags.Public | BindingFlags.GetProperty
                                                               , null, target, new[] {name});
                    }
                    catch
                    {
                        // On failure, this message text is returned in place of a value rather
                        // than thrown.
                        return String.Format("'{0}' is not a parameter-less method, property or field of type '{1}'",
                                             name, target.GetType());
                    }
                }
            }
            return target;
        }

        public static void SetValue(Object target, string aspectName, Object value)
        {
            if (String.IsNullOrEmpty(aspectName))
                return;

            var names = new List<string>();
            names = new List<string>(aspectName.Split('.'));
            // The loop stops one short of the end, leaving target as the object that owns the
            // member to assign.
            for (int i = 0; i < names.Count - 1; i++)
            {
                if (target == null)
                    break;
                try
                {
                    BindingFlags flags = BindingFlags.Instance |
                                                                BindingFlags.Public |
                                                                BindingFlags.NonPublic | BindingFlags.InvokeMethod |
                                                                BindingFlags.GetField |
                                                                BindingFlags.GetProperty;
                    target = target.GetType().InvokeMember(names[i], flags , null, target, null);
                }
                catch (MissingMethodException)
                {
                    try
                    {
                        target = target.GetType().InvokeMember("Item", BindingFlags.Instance |
                                                                       BindingFlags.Public | BindingFlags.GetProperty
                                                               , null, target, new[] {names[i]});
                    }
                    catch
                    {
                        // If an intermediate segment cannot be resolved, the whole assignment is
                        // abandoned without an error.
                        return;
                    }
                }
            }

            if (target == null)
                return;

            // Last one must be field or a property                
            String field = names[names.Count - 1];
            try
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public |
                                     BindingFlags.NonPublic | BindingFlags.SetField | BindingFlags.SetProperty;

                // Assigning a field or property is tried first.
                target.GetType().InvokeMember(field, flags, null, target, new[] {value});
            }
            catch (MissingMethodException)
            {
                try
                {
                    BindingFlags flags = BindingFlags.Instance | BindingFlags.Public |
                                                                BindingFlags.NonPublic | BindingFlags.InvokeMethod;
                    // The next attempt calls a method with this name, passing the value as its
                    // only argument.
                    target.GetType().InvokeMember(field,flags , null, target, new[] { value });
                }
                catch (MissingMethodException)
                {
                    try
                    {
                        // The last attempt is an indexer set, e.g. the equivalent of row["Name"] =
                        // value. Failures here are swallowed, so an unresolved path leaves the
                        // object unchanged.
                        target = target.GetType().InvokeMember("Item", BindingFlags.Instance |
                                                                       BindingFlags.Public | BindingFlags.SetProperty
                                                               , null, target, new[] {field, value});
                    }
                    catch
                    {
                    }
                }
            }
        }
    }
}
