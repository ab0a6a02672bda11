/*
 * Turns a method's XML settings into plain-text reports: either a list of setpoints or timetables
 * laid out in fixed-width columns. Report.GetReport dispatches on the report type. GetSetpoints
 * and GetTimeTable each walk the XML once with a forward-only reader and keep the previous and
 * current node in instance fields. They fill one ReportEntry from the Description, Value,
 * ValueText, Precision and Unit children and emit it when the element that declared it closes.
 * Texts in the XML are resource keys resolved through G_RM. Entry, ReportEntry and Control are
 * XML-serializable shapes of the settings themselves.
 */
using System;
using System.Text;
using System.Resources;
using System.ComponentModel;


namespace Brinonex.Els.CommonClasses
{
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Globalization;
    
    /// <summary>
    /// Wraps one ResourceManager. Each Report creates its own G_RM and resolves the group names,
    /// descriptions, value texts, units and width corrections found in the XML through res.
    /// </summary>
    public class G_RM
    {
        #region Members

        /// <summary>
        /// GetString(key) looks the key up for the thread's current UI culture, so report texts
        /// follow the UI language.
        /// </summary>
        public ResourceManager res;

        #endregion Members


        #region Access Operations

        /// <summary> Constructor
        /// </summary>        
        public G_RM()
        {
            // The base name is built from this class's namespace plus ".FenlaNia", so moving the
            // class to another namespace changes which resource table is looked up.
            res = new ResourceManager(this.GetType().Namespace + ".FenlaNia",
                            this.GetType().Assembly);
        }

        #endregion Access Operations
    }

    /// <summary>
    /// Data for one report line. XmlSerializer writes the fields marked XmlAttribute as attributes
    /// of the entry element and the others as child elements; Report reads the same names back by
    /// hand.
    /// </summary>
    public struct ReportEntry
    {
        #region XML Members

        [XmlAttribute("XMLEntryType")]
        public uint uiXMLEntryType;
        [XmlAttribute("ReportEntryType")]
        public uint uiReportEntryType;
        [XmlAttribute("ReportEntryVisible")]
        public uint uiReportEntryVisible;
        [XmlAttribute("ReportEntryMaxWidth")]
        public uint uiReportEntryMaxWidth;
        /// <summary>
        /// Unlike the other widths this is a string: Report passes the attribute value through the
        /// resource table and then parses the resulting text as an integer.
        /// </summary>
        [XmlAttribute("ReportEntryCorWidth")]
        public string sReportEntryCorWidth;
        [XmlAttribute("LowerLimit")]
        public double dLowerLimit;
        [XmlAttribute("UpperLimit")]
        public double dUpperLimit;
        [XmlAttribute("DefaultValue")]
        public double dDefaultValue;
        [XmlElement("Description")]
        public string sDescription;
        [XmlElement("Value")]
        public double dValue;
        [XmlElement("ValueText")]
        public string sValue;
        [XmlElement("Precision")]
        public uint uiPrecision;
        [XmlElement("Unit")]
        public string sUnit;

        #endregion XML Members

        /// <summary>
        /// Placeholder meaning "no text": Report turns a ValueText or Unit equal to "_" into an
        /// empty string instead of looking it up. Being static, it is one value shared by every
        /// entry.
        /// </summary>
        public static string EmptyString = "_";
    };

    /// <summary>
    /// Same value, limit and unit layout as ReportEntry, without the report layout attributes.
    /// Control holds one for the operating mode.
    /// </summary>
    public struct Entry
    {
        #region XML Members

        [XmlAttribute("XMLEntryType")]
        public uint uiXMLEntryType;
        [XmlAttribute("EntryVisible")]
        public uint uiEntryVisible;
        [XmlAttribute("EntryEnabled")]
        public uint uiEntryEnabled;
        [XmlAttribute("LowerLimit")]
        public double dLowerLimit;
        [XmlAttribute("UpperLimit")]
        public double dUpperLimit;
        [XmlAttribute("DefaultValue")]
        public double dDefaultValue;
        [XmlElement("Value")]
        public double dValue;
        [XmlElement("ValueText")]
        public string sValue;
        [XmlElement("Precision")]
        public uint uiPrecision;
        [XmlElement("Unit")]
        public string sUnit;

        #endregion XML Members

        public static string EmptyString = "_";
    };

    /// <summary>
    /// Serializes as a Version attribute and a Mode element holding an Entry.
    /// </summary>
    public class Control
    {
        #region XML Members

        [XmlAttribute("Version")]
        public uint m_uiVersion;
        [XmlElement("Mode")]
        public Entry m_OperationMode;

        #endregion XML Members


        #region Access Operations

        /// <summary>Constructor
        /// </summary>
        public Control()
        {
            m_uiVersion = 1;
 
            // The mode is bounded to 0..1 and starts at 0. uiEntryVisible and uiEntryEnabled are
            // not set and stay 0, the NO value of g_EntryVisible and g_EntryEnabled.
            m_OperationMode.dDefaultValue = 0;
            m_OperationMode.dLowerLimit = 0;
            m_OperationMode.dUpperLimit = 1;
            m_OperationMode.dValue = 0;
            // Report treats ValueText as a resource key, so this holds a key rather than display
            // text.
            m_OperationMode.sValue = "res_control__Mode_Operational";
            m_OperationMode.uiXMLEntryType = 0;
            // The "_" placeholder, read as "no unit".
            m_OperationMode.sUnit = ReportEntry.EmptyString;
            m_OperationMode.uiPrecision = 0;
        }

        #endregion Access Operations
    }

    namespace Properties
    {
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        internal class Resources
        {

            /// <summary>
            /// Created on first access of ResourceManager and reused afterwards.
            /// </summary>
            private static global::System.Resources.ResourceManager resourceMan;

            private static global::System.Globalization.CultureInfo resourceCulture;

            [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
            internal Resources()
            {
            }

            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            internal static global::System.Resources.ResourceManager ResourceManager
            {
                get
                {
                    if ((object.ReferenceEquals(resourceMan, null)))
                    {
                        // The base name is a fixed string here, whereas G_RM derives its base name
                        // from the namespace.
                        global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Brinonex.Els.CommonClasses.Properties.Resources", typeof(Resources).Assembly);
                        resourceMan = temp;
                    }
                    return resourceMan;
                }
            }

            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
            internal static global::System.Globalization.CultureInfo Culture
            {
                get
                {
                    return resourceCulture;
                }
                set
                {
                    resourceCulture = value;
                }
            }
        }
    }

    /// <summary>
    /// Turns settings XML into report text. Every parse field is an instance member set only in the
    /// constructor, so level counters, flags and the accumulated timetable text remain from one
    /// GetReport call to the next on the same object.
    /// </summary>
    public class Report
    {
        #region Members

        G_RM rm;
        /// <summary>
        /// Depth of the current element, incremented for each counted start tag and decremented for
        /// each counted end tag. METHOD and TIMETABLE tags are not counted. An empty element
        /// written as &lt;X/&gt; produces no EndElement, so it raises the level without lowering
        /// it.
        /// </summary>
        int m_iCurNodeLevel;
        /// <summary>
        /// One-node lookbehind, shifted only for Element, Text and EndElement nodes, so whitespace
        /// and comments do not disturb it. A Text node has no name, so its enclosing element is
        /// found in m_sPrevNodeName.
        /// </summary>
        string m_sCurrNodeName, m_sPrevNodeName;
        string m_sCurrNodeValue, m_sPrevNodeValue;
        bool m_bCurrNodeHasAttributes, m_bPrevNodeHasAttributes;
        bool m_bCurrNodeIsGroup, m_bPrevNodeIsGroup;
        string m_sCurrGroupName = "", m_sPrevGroupName = "";
        int m_iReportEntryType = 0;
        XmlNodeType m_CurrNodeType, m_PrevNodeType;
        /// <summary>
        /// True between the TimeTable start and end tags. GetSetpoints ignores content while true;
        /// GetTimeTable processes content only while true.
        /// </summary>
        bool m_bTimeTable;
        /// <summary>
        /// One instance is reused for all entries. A child missing from an entry leaves the value
        /// left by the previous entry.
        /// </summary>
        ReportEntry m_reportEntry;
        /// <summary>
        /// Name and depth of the element that carried ReportEntryType; its end tag at the same
        /// depth triggers output.
        /// </summary>
        string m_sReportEntryName;
        int m_iReportEntryLevel;
        string m_sReportEntry;
        int m_iReportEntryMaxWidth;
        /// <summary>
        /// Numbers in the XML are parsed with the invariant culture, so '.' is the decimal
        /// separator on any machine. The string.Format calls that build output pass no provider and
        /// use the current culture.
        /// </summary>
        CultureInfo m_CultureInfo;
        /// <summary>
        /// Stays at the last ReportEntryVisible attribute seen until another element sets it, so it
        /// also governs later entries that carry no attribute of their own.
        /// </summary>
        int m_iReportEntryVisible;
        int m_iReportEntryCorWidth;
        /// <summary>
        /// Timetable working lines, each a '|'-separated text that starts with the table name:
        /// column widths, headers, row widths and row values. m_sTimeTables collects the finished
        /// lines for the formatting pass.
        /// </summary>
        string m_sTTRowWidth, m_sTTRow;
        int m_iTTRow, m_iTTRowLevel;
        string m_sTTName, m_sTimeTables;
        string m_sTTHeader, m_sTTWidth;
        string m_sTTHeaderLine;

        #endregion Members

 
        #region Access Operations

        /// <summary>Constructor
        /// </summary>
		public Report()
	    {
            rm = new G_RM();
            m_iCurNodeLevel = 0;
            m_sCurrNodeName = "";
            m_sPrevNodeName = "";
            m_sCurrNodeValue = "";
            m_sPrevNodeValue = "";
            m_bCurrNodeHasAttributes = false;
            m_bPrevNodeHasAttributes = false;
            m_bCurrNodeIsGroup = false;
            m_bPrevNodeIsGroup = false;
            m_sCurrGroupName = "";
            m_sPrevGroupName = "";
            m_iReportEntryType = 0;
            // Whitespace only marks "no node seen yet", since the lookbehind otherwise holds
            // Element, Text or EndElement.
            m_CurrNodeType = XmlNodeType.Whitespace;
            m_PrevNodeType = XmlNodeType.Whitespace;
            m_bTimeTable = false;
            m_sReportEntryName = "";
            m_iReportEntryLevel = 0;
            m_sReportEntry = "";
            m_iReportEntryMaxWidth = 0;
            m_CultureInfo = CultureInfo.InvariantCulture;
            // Entries stay hidden until some element sets ReportEntryVisible to 1.
            m_iReportEntryVisible = (int)g_ReportEntryVisible.NO;
            m_iReportEntryCorWidth = 0;
            m_sTTRowWidth = "";
            m_sTTRow = "";
            m_iTTRow = 0; m_iTTRowLevel = 0;
            m_sTTName = ""; m_sTimeTables = "";
            m_sTTHeader = ""; m_sTTWidth = "";
            m_sTTHeaderLine = "";
	    }

        /// <summary>Reads the instruments's XML settings and returns a string with report content.
        /// </summary>
        /// <param name="iReportType">Identifing the type of report.</param>
        /// <param name="sXMLSettings">String containing the XML settings.</param>
        /// <return>String containing the entire report. </return>
        public string GetReport(int iReportType, string sXMLSettings)
        {
            // An unknown report type falls through the switch and returns this empty string.
            string sReport = "";

		    switch (iReportType)
		    {
                case ((int)g_ReportType.SETPOINTS):
                    sReport = GetSetpoints(sXMLSettings);
                    break;
                case ((int)g_ReportType.TIMETABLE):
                    sReport = GetTimeTable(sXMLSettings);
                    break;
		    }


            return sReport;

        }

        private string GetSetpoints(string sXmlSettings)
        {
            string sReport = "";

            // The reader works forward only, so everything known about earlier nodes must live in
            // the instance fields.
            StringReader srSettings = new StringReader(sXmlSettings);
            
            XmlTextReader reader = new XmlTextReader(srSettings);
            // Without a resolver, DTDs or external entities referenced by the settings are not
            // fetched.
            reader.XmlResolver = null;

            while (reader.Read())
            {

                // Shifts the lookbehind before the node is handled, so the handlers below see this
                // node as current and the one before it as previous.
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                    case XmlNodeType.Text:
                    case XmlNodeType.EndElement:
                        m_PrevNodeType = m_CurrNodeType;
                        m_CurrNodeType = reader.NodeType;

                        m_bPrevNodeHasAttributes = m_bCurrNodeHasAttributes;
                        m_bCurrNodeHasAttributes = false;

                        m_sPrevNodeValue = m_sCurrNodeValue;
                        m_sCurrNodeValue = reader.Value;
                        m_sPrevNodeName = m_sCurrNodeName;
                        m_sCurrNodeName = reader.Name;

                        m_bPrevNodeIsGroup = m_bCurrNodeIsGroup;
                        m_bCurrNodeIsGroup = false;

                        // Copies the group name before this node can declare a new one. At the
                        // next element it therefore holds the group of the element just read.
                        m_sPrevGroupName = m_sCurrGroupName;
                        break;
                    default:
                        break;
                }
                //--- Element ---
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        // The METHOD element is skipped entirely and is not counted in the depth.
                        if ("METHOD" != m_sCurrNodeName.ToUpper())
                        {
                            if ("TIMETABLE" == m_sCurrNodeName.ToUpper())
                            {
                                m_bTimeTable = true;
                                // Clearing the group name here keeps a group declared before the
                                // timetable out of m_sPrevGroupName afterwards.
                                m_sCurrGroupName = "";
                            }

                            if (!m_bTimeTable)
                            {
                                m_iCurNodeLevel++;
                                //The attribute counter is requested to determine if a node has attributes!
                                if (0 != reader.AttributeCount)
                                {
                                    m_bCurrNodeHasAttributes = true;
                                }
                                // A group heading is printed when this element directly follows a
                                // group element's start tag that is neither ROW nor METHOD.
                                // Visibility is checked before this element's own
                                // ReportEntryVisible attribute is read, so the value comes from
                                // earlier elements.
                                if (XmlNodeType.Element == m_PrevNodeType &&
                                    true == m_bPrevNodeIsGroup &&
                                    ("ROW" != m_sPrevNodeName.ToUpper()) &&
                                    ("METHOD" != m_sPrevNodeName.ToUpper()) &&
                                    ((int)g_ReportEntryVisible.YES == m_iReportEntryVisible))
                                {
                                    string sTmpGroupName = m_sPrevGroupName;
                                    // Decodes names written with XML name encoding:
                                    // "Gas_x0020_Flow" becomes "Gas_ _Flow" after the first
                                    // Replace and "Gas Flow" after the second.
                                    sTmpGroupName = sTmpGroupName.Replace("x0020", " ");
                                    sTmpGroupName = sTmpGroupName.Replace("_", "");

                                    string sIndent = "";

                                    // The indent is depth minus two spaces. The heading is printed
                                    // while the first child is current, so a child at depth 3
                                    // gives one space, and depth 2 or less gives none.
                                    for (int i = 0; i < (m_iCurNodeLevel - 2); i++)
                                    {
                                        sIndent += " ";
                                    }

                                    sReport += "\n" + sIndent + sTmpGroupName + "\n";
                                }


                                // Marks this element as the report entry. Its children's text
                                // fills m_reportEntry until its end tag.
                                if (null != reader.GetAttribute("ReportEntryType"))
                                {
                                    // Convert.ToInt32 throws a FormatException on a non-numeric
                                    // attribute, which ends the whole report.
                                    m_iReportEntryType = Convert.ToInt32(reader.GetAttribute("ReportEntryType"), m_CultureInfo);
                                    m_sReportEntryName = m_sCurrNodeName;
                                    m_iReportEntryLevel = m_iCurNodeLevel;
                                }
                                if (null != reader.GetAttribute("ReportEntryVisible"))
                                {
                                    m_iReportEntryVisible = Convert.ToInt32(reader.GetAttribute("ReportEntryVisible"), m_CultureInfo);
                                }
                                if (null != reader.GetAttribute("GroupName"))
                                {
                                    // The attribute is a resource key; the looked-up text becomes
                                    // the heading printed before this group's first child.
                                    m_sCurrGroupName = rm.res.GetString(reader.GetAttribute("GroupName"));
                                    m_bCurrNodeIsGroup = true;
                                }
                                if (null != reader.GetAttribute("ReportEntryCorWidth"))
                                {
                                    // The attribute names a resource whose text is a number. The
                                    // correction stays in effect for later entries until another
                                    // element sets it.
                                    m_iReportEntryCorWidth = Convert.ToInt32(rm.res.GetString(reader.GetAttribute("ReportEntryCorWidth")), m_CultureInfo);
                                }
                            }       // if (!m_bTimeTable)
                        }       // if ("METHOD")
                        break;
                    //--- Text ---
                    case XmlNodeType.Text:
                        if (!m_bTimeTable)
                        {
                            // The enclosing element's name decides which field the text fills.
                            if ("DESCRIPTION" == m_sPrevNodeName.ToUpper())
                            {
                                m_reportEntry.sDescription = rm.res.GetString(m_sCurrNodeValue);
                            }
                            if ("VALUE" == m_sPrevNodeName.ToUpper())
                            {
                                m_reportEntry.dValue = System.Convert.ToDouble(m_sCurrNodeValue, m_CultureInfo);
                            }
                            if ("VALUETEXT" == m_sPrevNodeName.ToUpper())
                            {
                                // The "_" placeholder is mapped to an empty text instead of being
                                // looked up.
                                if (ReportEntry.EmptyString != m_sCurrNodeValue)
                                {
                                    m_reportEntry.sValue = rm.res.GetString(m_sCurrNodeValue);
                                }
                                else
                                {
                                    m_reportEntry.sValue = "";
                                }
                            }
                            if ("PRECISION" == m_sPrevNodeName.ToUpper())
                            {
                                // Becomes the digit count of an "f" format, so 2 prints 40 as
                                // 40.00.
                                m_reportEntry.uiPrecision = System.Convert.ToUInt32(m_sCurrNodeValue, m_CultureInfo);
                            }
                            if ("UNIT" == m_sPrevNodeName.ToUpper())
                            {
                                if (ReportEntry.EmptyString != m_sCurrNodeValue)
                                {
                                    m_reportEntry.sUnit = rm.res.GetString(m_sCurrNodeValue);
                                }
                                else
                                {
                                    m_reportEntry.sUnit = "";
                                }
                            }
                        }       // if (!m_bTimeTable)
                        break;
                    //--- EndElement ---
                    case XmlNodeType.EndElement:
                        // METHOD end tags are not counted, matching their start tags.
                        if ("METHOD" != m_sCurrNodeName.ToUpper())
                        {
                            if ("TIMETABLE" == m_sCurrNodeName.ToUpper())
                            {
                                m_bTimeTable = false;
                            }
                            // The TimeTable end tag itself is not counted, like its start tag.
                            else if (!m_bTimeTable)
                            {
                                // Name and depth must both match, so a nested element with the
                                // same name at another depth does not end the entry.
                                if ((m_sReportEntryName == m_sCurrNodeName) &&
                                    (m_iReportEntryLevel == m_iCurNodeLevel))
                                {
                                    // Description width shrinks by one per level and widens by the
                                    // correction: level 3 with correction 0 gives 27, and level 2
                                    // with correction 5 gives 33.
                                    int iColumnSize = 30 - m_iReportEntryLevel + m_iReportEntryCorWidth;
                                    string sIndent = "";

                                    // Depth minus one spaces, one more than a group heading
                                    // printed for the same depth, so entries sit one space inside
                                    // their heading.
                                    for (int i = 0; i < (m_iReportEntryLevel - 1); i++)
                                    {
                                        sIndent += " ";
                                    }

                                    if ((int)g_ReportEntryVisible.YES == m_iReportEntryVisible)
                                    {
                                        // Adjusts the width by how wide the description renders
                                        // compared with its character count.
                                        uint uiNormColumnSize = GetNormalizedColumnSize((uint)iColumnSize, m_reportEntry.sDescription);
                                        string sText = "";

                                        switch (m_iReportEntryType)
                                        {
                                           case (int)g_ReportEntryType.DESCRIPTION_VALUE:
                                                // With width 27 and precision 2 this gives "{0,-27}
                                                // : {1,10:f2}": the description is left-aligned in
                                                // 27 characters, and the value is right-aligned in
                                                // 10, so 40 prints as "     40.00".
                                                sText = sIndent + "{0,-" + uiNormColumnSize.ToString() + "} : {1,10:f" + m_reportEntry.uiPrecision.ToString() + "}\n";
                                                m_sReportEntry = string.Format(sText, m_reportEntry.sDescription, m_reportEntry.dValue);
                                                break;
                                            case (int)g_ReportEntryType.DESCRIPTION_VALUE_UNIT:
                                                sText = sIndent + "{0,-" + uiNormColumnSize.ToString() + "} : {1,10:f" + m_reportEntry.uiPrecision.ToString() + "} {2}\n";
                                                m_sReportEntry = string.Format(sText, m_reportEntry.sDescription, m_reportEntry.dValue, m_reportEntry.sUnit);
                                                break;
                                            case (int)g_ReportEntryType.DESCRIPTION_TEXT:
                                                sText = sIndent + "{0,-" + uiNormColumnSize.ToString() + "} : {1}\n";
                                                m_sReportEntry = string.Format(sText, m_reportEntry.sDescription, m_reportEntry.sValue);
                                                break;
                                            // RTEXT right-aligns the text in 10 characters, while
                                            // TEXT above prints it unaligned.
                                            case (int)g_ReportEntryType.DESCRIPTION_RTEXT:
                                                sText = sIndent + "{0,-" + uiNormColumnSize.ToString() + "} : {1,10}\n";
                                                m_sReportEntry = string.Format(sText, m_reportEntry.sDescription, m_reportEntry.sValue);
                                                break;
                                        }

                                        sReport += m_sReportEntry;
                                    }
                                    // Resets the type so the entry is not taken up again until
                                    // another ReportEntryType appears.
                                    m_iReportEntryType = (int)g_ReportEntryType.NONE;
                                }
                                // Each counted end tag lowers the depth, whether or not it closed
                                // an entry.
                                m_iCurNodeLevel--;
                            }       // if (!m_bTimeTable)
                        }       // if ("METHOD")
                        break;
                    default:
                        break;
                }
                //--- Element ---

            }	// while (reader.Read())

            return sReport;

        }  // GetSetpoints

        private string GetTimeTable(string sXmlSettings)
        {
            string sReport = "";

            StringReader srSettings = new StringReader(sXmlSettings);
            
            XmlTextReader reader = new XmlTextReader(srSettings);
            reader.XmlResolver = null;

            while (reader.Read())
            {

                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                    case XmlNodeType.Text:
                    case XmlNodeType.EndElement:
                        m_PrevNodeType = m_CurrNodeType;
                        m_CurrNodeType = reader.NodeType;

                        m_bPrevNodeHasAttributes = m_bCurrNodeHasAttributes;
                        m_bCurrNodeHasAttributes = false;

                        m_sPrevNodeValue = m_sCurrNodeValue;
                        m_sCurrNodeValue = reader.Value;
                        m_sPrevNodeName = m_sCurrNodeName;
                        m_sCurrNodeName = reader.Name;

                        m_bPrevNodeIsGroup = m_bCurrNodeIsGroup;
                        m_bCurrNodeIsGroup = false;

                        m_sPrevGroupName = m_sCurrGroupName;
                        break;
                    default:
                        break;
                }
                //--- Element ---
                switch (reader.NodeType)
                {
                    case XmlNodeType.Element:
                        if ("METHOD" != m_sCurrNodeName.ToUpper())
                        {
                            // The TimeTable start tag only sets the flag; being in the if branch,
                            // it is not counted. Every element inside it is counted.
                            if ("TIMETABLE" == m_sCurrNodeName.ToUpper())
                            {
                                m_bTimeTable = true;
                            }
                            else if (m_bTimeTable)
                            {
                                m_iCurNodeLevel++;
                                //The attribute counter is requested to determine if a node has attributes!
                                if (0 != reader.AttributeCount)
                                {
                                    m_bCurrNodeHasAttributes = true;
                                }
                                // Same group detection as in GetSetpoints but without the
                                // visibility check. The group name becomes the current table's
                                // name, and the row counter restarts so the table's first ROW
                                // emits width and header lines.
                                if (XmlNodeType.Element == m_PrevNodeType &&
                                    true == m_bPrevNodeIsGroup &&
                                    ("ROW" != m_sPrevNodeName.ToUpper()) &&
                                    ("METHOD" != m_sPrevNodeName.ToUpper()))
                                {
                                    string sTmpGroupName = m_sPrevGroupName;
                                    sTmpGroupName = sTmpGroupName.Replace("x0020", " ");
                                    sTmpGroupName = sTmpGroupName.Replace("_", "");

                                    m_sTTName = sTmpGroupName;
                                    m_iTTRow = 0;
                                }
                                // Each ROW restarts the four working lines with the table name as
                                // column 0. Entries inside the row then append one column to each.
                                if ("ROW" == m_sCurrNodeName.ToUpper())
                                {
                                    m_sTTWidth = m_sTTName;
                                    m_sTTHeader = m_sTTName;
                                    m_sTTRowWidth = m_sTTName;
                                    m_sTTRow = m_sTTName;
                                    m_iTTRow++;
                                    m_iTTRowLevel = m_iCurNodeLevel;
                                }


                                if (null != reader.GetAttribute("ReportEntryType"))
                                {
                                    m_iReportEntryType = Convert.ToInt32(reader.GetAttribute("ReportEntryType"), m_CultureInfo);
                                    m_sReportEntryName = m_sCurrNodeName;
                                    m_iReportEntryLevel = m_iCurNodeLevel;
                                }
                                if (null != reader.GetAttribute("ReportEntryVisible"))
                                {
                                    m_iReportEntryVisible = Convert.ToInt32(reader.GetAttribute("ReportEntryVisible"), m_CultureInfo);
                                }
                                // A plain number rather than a resource key, giving the column
                                // width before correction.
                                if (null != reader.GetAttribute("ReportEntryMaxWidth"))
                                {
                                    m_iReportEntryMaxWidth = Convert.ToInt32(reader.GetAttribute("ReportEntryMaxWidth"), m_CultureInfo);
                                }
                                if (null != reader.GetAttribute("GroupName"))
                                {
                                    m_sCurrGroupName = rm.res.GetString(reader.GetAttribute("GroupName"));
                                    m_bCurrNodeIsGroup = true;
                                }
                                // Taken as raw text, not looked up. It replaces the dashed line
                                // under the headers of this and every later table.
                                if (null != reader.GetAttribute("HeaderLine"))
                                {
                                    m_sTTHeaderLine = reader.GetAttribute("HeaderLine");
                                }
                                if (null != reader.GetAttribute("ReportEntryCorWidth"))
                                {
                                    m_iReportEntryCorWidth = Convert.ToInt32(rm.res.GetString(reader.GetAttribute("ReportEntryCorWidth")), m_CultureInfo);
                                }
                            }       // if (m_bTimeTable)
                        }       // if ("METHOD")
                        break;
                    //--- Text ---
                    case XmlNodeType.Text:
                        if (m_bTimeTable)
                        {
                            if ("DESCRIPTION" == m_sPrevNodeName.ToUpper())
                            {
                                m_reportEntry.sDescription = rm.res.GetString(m_sCurrNodeValue);
                            }
                            if ("VALUE" == m_sPrevNodeName.ToUpper())
                            {
                                m_reportEntry.dValue = System.Convert.ToDouble(m_sCurrNodeValue, m_CultureInfo);
                            }
                            if ("VALUETEXT" == m_sPrevNodeName.ToUpper())
                            {
                                if (ReportEntry.EmptyString != m_sCurrNodeValue)
                                {
                                    m_reportEntry.sValue = rm.res.GetString(m_sCurrNodeValue);
                                }
                                else
                                {
                                    m_reportEntry.sValue = "";
                                }
                            }
                            if ("PRECISION" == m_sPrevNodeName.ToUpper())
                            {
                                m_reportEntry.uiPrecision = System.Convert.ToUInt32(m_sCurrNodeValue, m_CultureInfo);
                            }
                            if ("UNIT" == m_sPrevNodeName.ToUpper())
                            {
                                if (ReportEntry.EmptyString != m_sCurrNodeValue)
                                {
                                    m_reportEntry.sUnit = rm.res.GetString(m_sCurrNodeValue);
                                }
                                else
                                {
                                    m_reportEntry.sUnit = "";
                                }
                            }
                        }       // if (m_bTimeTable)
                        break;
                    //--- EndElement ---
                    case XmlNodeType.EndElement:
                        if ("METHOD" != m_sCurrNodeName.ToUpper())
                        {
                            if ("TIMETABLE" == m_sCurrNodeName.ToUpper())
                            {
                                // Once the flag is cleared, the block below is skipped, so the
                                // TimeTable end tag is not counted.
                                m_bTimeTable = false;
                            }
                            if (m_bTimeTable)
                            {
                                // ROW ends after its entries, so all columns are present by now. A
                                // table's first row writes the width and header lines before its
                                // data line; later rows write only the data line.
                                if ("ROW" == m_sCurrNodeName.ToUpper())
                                {
                                    if (1 == m_iTTRow)
                                    {
                                        m_sTimeTables = m_sTimeTables + m_sTTWidth + "\n";
                                        m_sTimeTables = m_sTimeTables + m_sTTHeader + "\n";
                                    }

                                    // Both halves start with the table name. For a table
                                    // "Gradient" with columns Time (width 8) and Flow (width 6),
                                    // the lines are "Gradient|8|6", "Gradient|Time|Flow" and then
                                    // "Gradient|8|6|Gradient|0.0|1.00".
                                    m_sTimeTables = m_sTimeTables + m_sTTRowWidth + "|" + m_sTTRow + "\n";
                                }

                                if ((m_sReportEntryName == m_sCurrNodeName) &&
                                    (m_iReportEntryLevel == m_iCurNodeLevel))
                                {
                                    if ((int)g_ReportEntryVisible.YES == m_iReportEntryVisible)
                                    {
                                        string sText = "";

                                        switch (m_iReportEntryType)
                                        {
                                            case (int)g_ReportEntryType.DESCRIPTION_VALUE:
                                                // Values are formatted without a width; the column
                                                // width is applied in the formatting pass below.
                                                sText = "{0:f" + m_reportEntry.uiPrecision.ToString() + "}";
                                                m_sReportEntry = string.Format(sText, m_reportEntry.dValue);
                                                break;
                                            case (int)g_ReportEntryType.DESCRIPTION_VALUE_UNIT:
                                                sText = "{0:f" + m_reportEntry.uiPrecision.ToString() + "} {1}";
                                                m_sReportEntry = string.Format(sText, m_reportEntry.dValue, m_reportEntry.sUnit);
                                                break;
                                            case (int)g_ReportEntryType.DESCRIPTION_TEXT:
                                            // TEXT and RTEXT both pass the text through unchanged
                                            // in timetables.
                                            case (int)g_ReportEntryType.DESCRIPTION_RTEXT:
                                                m_sReportEntry = m_reportEntry.sValue;
                                                break;
                                        }

                                        // Each visible entry adds one column to all four lines,
                                        // with width equal to the maximum width plus the
                                        // correction, so the lines keep the same column count.
                                        m_sTTWidth += "|";
                                        m_sTTWidth += (m_iReportEntryMaxWidth + m_iReportEntryCorWidth).ToString();
                                        m_sTTHeader += "|";
                                        m_sTTHeader += m_reportEntry.sDescription;
                                        m_sTTRowWidth += "|";
                                        m_sTTRowWidth += (m_iReportEntryMaxWidth + m_iReportEntryCorWidth).ToString();
                                        m_sTTRow += "|";
                                        m_sTTRow += m_sReportEntry;
                                    }
                                    m_iReportEntryType = (int)g_ReportEntryType.NONE;
                                }
                                m_iCurNodeLevel--;
                            }       // if (m_bTimeTable)
                        }       // if ("METHOD")
                        break;
                    default:
                        break;
                }
                //--- Element ---

            }	// while (reader.Read())



            // When no ROW was closed inside a timetable, the fixed message is returned instead of
            // a table.
            if ("" == m_sTimeTables)
            {
                return "Timetable is empty!";
            }
            else
            {
                //Formating output!
                string sOldTTName = "";
                // Start with ten slots and are resized to each line's column count. Array.Resize
                // keeps the widths already stored at lower indices.
                uint[] uiColumn = new uint[10];
                string[] sColumnText = new string[10];
                bool bGetColSize;
                int iFirstOffset = 0;
                uint uiNormColumnSize;
                
                sReport = "";

                int iTTRowCount = 0;

                // The trailing "\n" of each line leaves empty strings, which the check below
                // skips.
                string[] sTTRow = m_sTimeTables.Split('\n');    //get single rows

                foreach (string sRow in sTTRow)
                {
                    if ("" != sRow)
                    {
                        int iCol = 0;
                        bGetColSize = false;

                        string[] sTTColumn;
                        sTTColumn = sRow.Split('|');    // Extract columns
                        if (uiColumn.GetUpperBound(0) != sTTColumn.GetUpperBound(0))
                        {
                            System.Array.Resize(ref uiColumn, sTTColumn.GetUpperBound(0) + 1);
                        }
                        if (sColumnText.GetUpperBound(0) != sTTColumn.GetUpperBound(0))
                        {
                            System.Array.Resize(ref sColumnText, sTTColumn.GetUpperBound(0) + 1);
                        }

                        foreach (string sCol in sTTColumn)
                        {
                            // Column 0 is the table name. A new name starts a section headed
                            // "\nName:\n\n" and restarts the row count, so each table's row 0
                            // holds widths, row 1 headers, and the rest data.
                            if (0 == iCol)
                            {
                                if (sOldTTName != sCol)
                                {
                                    sOldTTName = sCol;
                                    sReport = sReport + "\n" + sOldTTName + ":\n\n";
                                    iTTRowCount = 0;
                                }
                                bGetColSize = true;
                            }
                            else
                            {
                                // Header and data lines begin with " |". Row 0 prints nothing.
                                if ((1 == iCol) && (0 < iTTRowCount))
                                {
                                    sReport += " |";
                                }

                                switch (iTTRowCount)
                                {
                                    // 1. Row - extract column width
                                    case 0:
                                        // Stores the width of column iCol for the header and data
                                        // rows.
                                        uiColumn[iCol] = Convert.ToUInt32(sCol, m_CultureInfo);
                                        break;
                                    // 2. Row - extract column heading
                                    case 1:
                                        uiNormColumnSize = GetNormalizedColumnSize(uiColumn[iCol], sCol);
                                        // A positive width right-aligns the header in its column,
                                        // and each cell is closed by "|".
                                        sColumnText[iCol] = "{0," + uiNormColumnSize.ToString() + "}";
                                        sReport = sReport + string.Format(sColumnText[iCol], sCol) + "|";
                                        if (sTTColumn.GetUpperBound(0) == iCol)
                                        {
                                            sReport += "\n";
                                        }
                                        break;
                                    // Time tables values
                                    default:
                                        // In a data line the table name appears again in the
                                        // middle. Columns before it are re-read as widths, and
                                        // columns after it are values. For
                                        // "Gradient|8|6|Gradient|0.0|1.00", iFirstOffset becomes
                                        // 3, so "0.0" uses uiColumn[1] = 8 and "1.00" uses
                                        // uiColumn[2] = 6.
                                        if (sOldTTName == sCol)
                                        {
                                            iFirstOffset = iCol;
                                            bGetColSize = false;
                                        }
                                        else if (bGetColSize)
                                        {
                                            uiColumn[iCol] = Convert.ToUInt32(sCol, m_CultureInfo);
                                        }
                                        else
                                        {
                                            uiNormColumnSize = GetNormalizedColumnSize(uiColumn[iCol - iFirstOffset], sCol);
                                            sColumnText[iCol - iFirstOffset] = "{0," + uiNormColumnSize.ToString() + "}";
                                            sReport = sReport + string.Format(sColumnText[iCol - iFirstOffset], sCol) + "|";
                                            if (sTTColumn.GetUpperBound(0) == iCol)
                                            {
                                                sReport += "\n";
                                            }
                                        }
                                        break;
                                }

                            }
                            iCol++;
                        }

                        // After the header row comes the separator. Without a HeaderLine it is one
                        // run of dashes per column width, so widths 8 and 6 give "
                        // |--------|------|". Otherwise it is a space and the HeaderLine text.
                        if (1 == iTTRowCount)
                        {
                            if ("" == m_sTTHeaderLine)
                            {
                                sReport += " |";
                                for (int i = 1; i <= uiColumn.GetUpperBound(0); i++)
                                {
                                    string tmpHeaderLine = "";

                                    for (int j = 0; j < uiColumn[i]; j++)
                                    {
                                        tmpHeaderLine += "-";
                                    }
                                    sReport = sReport + tmpHeaderLine + "|";
                                }
                            }
                            else
                            {
                                sReport = sReport + " " + m_sTTHeaderLine;
                            }
                            sReport += "\n";
                        }
                        iTTRowCount++;
                    }       // if ("" != sRow)         
                }       // foreach (string sRow in sTTRow)

                return sReport;
            }
        }       // GetTimeTable

        /// <summary>
        /// Measures a dash and the text in a 10-point generic monospace font and takes half the
        /// dash width as one character unit. It then subtracts from the requested size how many
        /// units the text measures beyond its real length. For example, if the dash measured 14 px,
        /// a unit is 7; "Flow" at 49 px gives (49 - 7) / 7 = 6 units, 2 more than its 4 characters,
        /// so size 10 becomes 8.
        /// </summary>
        uint GetNormalizedColumnSize(uint uiColumnSize, string sColumnText)
        {
            Font font = new Font(FontFamily.GenericMonospace, 10);
            string drawString = "-";
            Size stringsize = TextRenderer.MeasureText(drawString, font);
            Size count_vals = TextRenderer.MeasureText(sColumnText, font);
            // The font is created and disposed on every call.
            font.Dispose();

            // Integer division drops remainders. When the text measures fewer units than its
            // length, the unsigned arithmetic wraps and the result is the size plus the
            // difference.
            return (uiColumnSize - ((uint)(((count_vals.Width - (stringsize.Width/2)) / (stringsize.Width/2)) - sColumnText.Length)));
        }

        #endregion Access Operations
    };
}
