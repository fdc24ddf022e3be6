/*
 * Holds a state machine in memory as a name-keyed dictionary of StateItem objects plus an initial
 * state, converting it to and from XML with a StateMachine root, State elements and nested
 * Transition elements. The private Doc property is the single conversion point, and XML, Load and
 * Save all go through it. Loading runs in two passes, first creating every state, then linking
 * each transition to its target, so a transition may point to a state defined later in the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web;
using System.Web.UI.Design;
using System.Xml;
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel.Design;

namespace SYTAREX.UI.StateMachine
{
    #region StateService Component

    public class StateService 
    {
        public Dictionary<string, StateItem> States = new Dictionary<string, StateItem>();
        public StateItem InitialState;

        public void ShowEditor()
        {
        }

        #region Properties

        private XmlDocument Doc
        {
            // Builds a new document on every read; each StateItem appends its own element under
            // the root.
            get
            {
                XmlDocument d = new XmlDocument();
                XmlElement n = d.CreateElement("StateMachine");
                d.AppendChild(n);
                foreach (StateItem s in States.Values)
                {
                    s.XmlAppend(n);
                }
                return d;
            }
            set
            {
                // Replaces the whole model; input without a StateMachine root leaves it empty, and
                // a duplicate state name makes Dictionary.Add throw.
                States.Clear();
                InitialState = null;
                XmlElement n = (XmlElement)value.SelectSingleNode("StateMachine");
                if (n == null) return;
                StateItem i;
                foreach (XmlElement c in n.SelectNodes("State"))
                {
                    i = new StateItem();
                    i.XMLLoad(c);
                    States.Add(i.Name, i);
                }
                // A missing or unknown InitialState attribute leaves InitialState null instead of
                // failing the load.
                try
                {
                    InitialState = States[n.GetAttribute("InitialState")];
                }
                catch { }
                foreach (XmlElement c in n.SelectNodes("State"))
                {
                    // Looks states up by their Name attribute, so each key added in the first pass
                    // must equal that attribute; a ToState naming no state throws
                    // KeyNotFoundException.
                    i = States[c.GetAttribute("Name")];
                    foreach (XmlElement xn in c.SelectNodes("Transition"))
                    {
                        StateTransition t = new StateTransition(xn);
                        t.To = States[xn.GetAttribute("ToState")];
                        i.Transitions.Add(t.Verb, t);
                    }
                }
            }
        }

  
        public string XML 
        {
            get { return Doc.OuterXml; }
            set
            {
                XmlDocument d = new XmlDocument();
                // An empty string yields an empty document, which the Doc setter treats as having
                // no StateMachine root, so the model is cleared.
                if (value.Length > 0) d.LoadXml(value);
                Doc = d;
            }
        }

        public void Load(string FileName)
        {
            XmlDocument d = new XmlDocument();
            d.Load(FileName);
            Doc = d;
        }

        public void Save(string FileName)
        {
            Doc.Save(FileName);
            XmlDocument d = new XmlDocument();
            d.LoadXml(XML);
            d.Save(FileName);
        }
        #endregion

        /// <summary>
        /// Picks the first free default name: "State", then "State 1", "State 2" and so on; with
        /// "State" and "State 1" taken, it returns "State 2".
        /// </summary>
        public StateItem AddState()
        {
            StateItem s = new StateItem();
            string n = "State";
            int i = 0;
            while (States.ContainsKey(n))
            {
                i++;
                n = String.Format("State {0}", i);
            }
            s.Name = n;
            States.Add(s.Name, s);
            return s;
        }

        public StateItem AddState(string Name, string Description)
        {
            StateItem s = new StateItem(Name, Description);
            // Dictionary.Add throws ArgumentException when Name is already used.
            States.Add(Name, s);
            return s;
        }
    }
    #endregion
}
