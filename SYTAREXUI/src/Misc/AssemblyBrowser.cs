/*
 * Builds a tree with one root node named after the loaded assembly. Under it come all interfaces
 * first, then all classes, each holding its public instance properties and then its methods
 * declared on that type itself. LoadAssembly walks the types and calls AddProperties and
 * AddMethods for each one. A failure anywhere appends a node showing the exception message.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using SYTAREX.UI;
using SYTAREX.UI.Graphite;
using SYTAREX.UI.Properties;

namespace SYTAREX.UI.Misc
{
    public class AssemblyBrowser : GraphiteTree
	{
		#region Constructors
		public AssemblyBrowser()
		{
			ShowRootLines = false;
			ImageList.Images.Clear();
			ImageList.Images.Add("Assembly", Resources.Assembly);
		}
		#endregion

		public void LoadAssembly(Assembly assembly)
		{
			try
			{
				Nodes.Clear();

				TreeImageNode assemblyNode = new TreeImageNode(assembly.GetName().Name, Resources.Assembly);
				Nodes.Add(assemblyNode);

                // Two passes over GetTypes keep every interface ahead of every class. Structs and
                // enums pass neither test and are left out. Nested types appear flat under the
                // assembly node by their simple name.
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.IsInterface)
                    {
                        TreeImageNode treeNode = new TreeImageNode(type.Name, Resources.Interface);
                        assemblyNode.Nodes.Add(treeNode);
                        AddProperties(type, treeNode);
                        AddMethods(type, treeNode);
                    }
                }

                foreach (Type type in assembly.GetTypes())
                {
                    if (type.IsClass)
                    {
                        TreeImageNode treeNode = new TreeImageNode(type.Name, Resources.Class);
                        assemblyNode.Nodes.Add(treeNode);
                        AddProperties(type, treeNode);
                        AddMethods(type, treeNode);
                    }
                }

				assemblyNode.Expand();
			}
			catch (Exception ex)
			{
				// GetTypes can throw, for example ReflectionTypeLoadException when a dependency
				// cannot be loaded. Whatever was added before the throw stays, and this node
				// follows it.
				Nodes.Add(new TreeImageNode(ex.Message, Resources.stop));
			}
		}

		private void AddMethods(Type type, TreeNode parent)
		{
            List<string> methods = new List<string>();
            foreach (MethodInfo methodInfo in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
            {
                // Accessors are filtered by name prefix, so an ordinary method named get_ or set_
                // is hidden too, while add_ and remove_ event accessors still show.
                if (methodInfo.Name.StartsWith("set_") || methodInfo.Name.StartsWith("get_")) { continue; }
                // Only names are kept, so overloads collapse into one node in the order reflection
                // returned them.
                if(!methods.Contains(methodInfo.Name))methods.Add(methodInfo.Name);
            }
                
			foreach(string methodName in methods)
			{
                TreeImageNode node = new TreeImageNode(methodName, Resources.Method);
				parent.Nodes.Add(node);
			} // foreach

			// AddMethods runs last for each type, so every type node ends up expanded.
			parent.Expand();
		} //~ AddMethods

		private void AddProperties(Type type, TreeNode parent)
		{
			foreach(PropertyInfo property in type.GetProperties(BindingFlags.Instance|BindingFlags.Public|BindingFlags.DeclaredOnly))
			{
				TreeImageNode node = new TreeImageNode(property.Name, Resources.Property);
				parent.Nodes.Add(node);
			}
		}		
	}
}
