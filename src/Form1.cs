/*
 * Turns a pasted crash log into function names: the map file's Local Symbols section is parsed
 * into an address table sorted ascending, and hex words from the log's register, Stack and
 * CallStack parts are looked up in it. The map path and the last pasted log are kept in config.xml
 * next to the executable; Load reads them, and the select and analyse buttons write them.
 * AnalysisMapFile must run before any FindAddr call, because lookups depend on the sorted list and
 * the start/end range it fills. A flag keeps that parse until a new file is chosen. Results go to
 * tBoxOutput as plain lines, and errors appear in message boxes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.Xml;
using System.Text.RegularExpressions;

namespace DataAbort_StackReducer
{
    public partial class Form1 : Form
    {
        #region private members
        /// <summary>
        /// One map symbol: its address, parsed as hex, and the name text that came before it.
        /// </summary>
        public class StructFuncInMap
        {
            public int iFuncAddr;
            public string strFuncName;
        }

        /// <summary>
        /// Orders symbols by ascending address for ArrayList.Sort; both arguments must be
        /// StructFuncInMap or the cast throws.
        /// </summary>
        public class MyComparer : IComparer
        {
            public int Compare(object x, object y)
            {
                StructFuncInMap obj1 = (StructFuncInMap)x;
                StructFuncInMap obj2 = (StructFuncInMap)y;

                return obj1.iFuncAddr.CompareTo(obj2.iFuncAddr);
            }
        }


        /// <summary>
        /// Sorted by address once AnalysisMapFile finishes; the scan in FindAddr depends on that
        /// order.
        /// </summary>
        public ArrayList m_arrFuncsInMap; //all functions in map
        /// <summary>
        /// Lowest and highest symbol addresses after a parse, both 0 when fewer than two symbols
        /// were found; FindAddr rejects anything outside this closed range.
        /// </summary>
        public int m_CodeStartAddr;
        public int m_CodeEndAddr;
        /// <summary>
        /// When true, AnalysisMapFile returns at once; only button2_Click resets it, so editing the
        /// path box by hand does not cause a re-read.
        /// </summary>
        public bool analysisedMapFile; //if analysised the map file
        #endregion




        #region constructor
        public Form1()
        {
            InitializeComponent();
        }
        #endregion




        #region private interface
        /// <summary>
        /// Sets up empty state and restores the map path and last log from the value attributes of
        /// the MapFileName and StackString nodes; the map itself is not parsed here but when a
        /// button is used. Any exception from the XML reads is rethrown out of Load.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            m_arrFuncsInMap = new ArrayList();
            m_CodeStartAddr = 0;
            m_CodeEndAddr = 0;
            analysisedMapFile = false;


            XmlHelper xmlHelper = new XmlHelper();
            xmlHelper.LoadXML(Application.StartupPath + "\\config.xml", XmlHelper.LoadType.FromLocalFile);

            try
            {
                XmlNode pNode = xmlHelper.GetFirstChildXmlNodeFromRoot("MapFileName");
                tBoxMapFile.Text = xmlHelper.GetAttributeValue(pNode, "value");

                XmlNode pNode1 = xmlHelper.GetFirstChildXmlNodeFromRoot("StackString");
                tBoxInput.Text = xmlHelper.GetAttributeValue(pNode1, "value");
            }
            catch
            {
                throw;
            }
            finally
            {
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // A new dialog each time, opened on the path currently in the box.
            openFileDialog1 = new OpenFileDialog();
            openFileDialog1.FileName = tBoxMapFile.Text;

            if (DialogResult.OK == openFileDialog1.ShowDialog())
            {
                tBoxMapFile.Text = openFileDialog1.FileName;

                // The chosen path is saved before parsing, so it is kept even if the parse then
                // fails.
                XmlHelper xmlHelper = new XmlHelper();
                xmlHelper.LoadXML(Application.StartupPath + "\\config.xml", XmlHelper.LoadType.FromLocalFile);
                XmlNode pNode = xmlHelper.GetFirstChildXmlNodeFromRoot("MapFileName");
                xmlHelper.ModifyNodeAttributeValue(pNode, "value", tBoxMapFile.Text);
                xmlHelper.SaveToFile(Application.StartupPath + "\\config.xml");

                // Clearing the flag is what makes AnalysisMapFile read the new file instead of
                // returning early with the old table.
                analysisedMapFile = false;
                m_arrFuncsInMap.Clear();
                try
                {
                    AnalysisMapFile(tBoxMapFile.Text);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
            }
        }

        private void button3_Click(object sender, EventArgs e)
        {
            try
            {
                // Parses the map first, or does nothing if it is already cached, so the lookups
                // below have a table to search.
                AnalysisMapFile(tBoxMapFile.Text);

                XmlHelper xmlHelper = new XmlHelper();
                xmlHelper.LoadXML(Application.StartupPath + "\\config.xml", XmlHelper.LoadType.FromLocalFile);
                XmlNode pNode = xmlHelper.GetFirstChildXmlNodeFromRoot("StackString");
                // The pasted log is stored before it is checked, so even a log rejected below is
                // saved.
                xmlHelper.ModifyNodeAttributeValue(pNode, "value", tBoxInput.Text);
                xmlHelper.SaveToFile(Application.StartupPath + "\\config.xml");

                string[] sArray = new string[] { "Stack: ", "CallStack: " };
                // Two pieces mean registers plus a Stack part; three mean registers, Stack and
                // CallStack. Empty pieces are dropped, so a separator at the very start adds no
                // piece.
                string[] ret = tBoxInput.Text.Split(sArray, StringSplitOptions.RemoveEmptyEntries);
                if ((3 != ret.Length) && (2 != ret.Length))
                {
                    MessageBox.Show("Invalid data abort string");
                    return;
                }

                tBoxOutput.Text = "";
                tBoxOutput.Text += AnalysisRegister(ret[0]);
                if (2 == ret.Length)
                {
                    tBoxOutput.Text += AnalysisStack(ret[1]);
                }
                else
                {
                    // The CallStack list is used when it resolved at least one name; otherwise the
                    // Stack words are tried instead.
                    string strTmp = AnalysisCallStack(ret[2]);
                    // 31 characters are the header alone: no CallStack address is in the map.
                    if (strTmp.Length <= 31)
                    {
                        tBoxOutput.Text += AnalysisStack(ret[1]);
                    }
                    else
                    {
                        tBoxOutput.Text += strTmp;
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            finally
            { }
        }

        /// <summary>
        /// Reads the map line by line. Symbols are taken from the line containing "Local Symbols"
        /// until the next line containing "=========", and only lines that split into exactly three
        /// pieces become entries. A hex parse failure throws out of here with the flag still false.
        /// </summary>
        private void AnalysisMapFile(string strMapFileName)
        {
            if (analysisedMapFile)
            {
                return;
            }
            // Each parse starts from no symbols and no range, also after one that failed half-way.
            m_arrFuncsInMap.Clear();
            m_CodeStartAddr = 0;
            m_CodeEndAddr = 0;
            StreamReader SR = new StreamReader(strMapFileName);
            String sLine = "";
            bool bFindLocalSymbols = false;
            try
            {
                while (null != (sLine = SR.ReadLine()))
                {
                    string strTmp = sLine.Trim();
                    if ("" == strTmp)
                    {
                        continue;
                    }

                    if (-1 != strTmp.IndexOf("Local Symbols"))
                    {
                        bFindLocalSymbols = true;
                    }

                    // A divider ends the section only when it is seen inside it; dividers before
                    // the section are ignored.
                    if (-1 != strTmp.IndexOf("========="))
                    {
                        if (bFindLocalSymbols)
                        {
                            bFindLocalSymbols = false; //get the next =========
                        }
                    }
                
                    if (bFindLocalSymbols)
                    {
                        // Example: "foo 0x00001234 ARM Code 20 bar.o" splits into "foo",
                        // "00001234" and "20 bar.o", giving address 0x1234 named foo. Lines
                        // without both kinds of separator give fewer pieces and are skipped.
                        string[] ret = strTmp.Split(new string[] { " 0x", " ARM Code ", " Thumb Code " }, StringSplitOptions.RemoveEmptyEntries);

                        if (3 != ret.Length)
                            continue;

                        StructFuncInMap structFuncInMap = new StructFuncInMap();

                        strTmp = ret[1].Trim();
                        // The hex text becomes a signed 32-bit int, so addresses from 0x80000000
                        // up turn negative and sort below all the others.
                        structFuncInMap.iFuncAddr = int.Parse(strTmp, System.Globalization.NumberStyles.AllowHexSpecifier);
                        structFuncInMap.strFuncName = ret[0].Trim();

                        m_arrFuncsInMap.Add(structFuncInMap);
                    }

                }
            }
            finally
            {
                SR.Close();
            }

            MyComparer comparer = new MyComparer();
            m_arrFuncsInMap.Sort(comparer);

            // With fewer than two symbols the range stays 0..0.
            if (m_arrFuncsInMap.Count >= 2)
            {
                StructFuncInMap structFuncInMap = (StructFuncInMap)m_arrFuncsInMap[0];
                m_CodeStartAddr = structFuncInMap.iFuncAddr;

                StructFuncInMap structFuncInMap1 = (StructFuncInMap)m_arrFuncsInMap[m_arrFuncsInMap.Count - 1];
                m_CodeEndAddr = structFuncInMap1.iFuncAddr;
            }

            // Set only after a full read and sort have succeeded.
            analysisedMapFile = true;
        }

        /// <summary>
        /// Looks up the R14 and Fault instruction values and writes each function name under its
        /// own heading; a missing label or a value that is not hex throws with a message for the
        /// user.
        /// </summary>
        private string AnalysisRegister(string strRegister)
        {
            string strRet = "";
            strRet += "Return instruction:\r\n";

            //analysis R14
            int iBegin = strRegister.IndexOf("R14: ");
            if (-1 == iBegin)
            {
                throw new Exception("Register中没有\"R14: \"，请检查log是否正确，多谢！");
            }
            // Skips two characters after the label and reads the next eight as hex; for example
            // "R14: 0x0001A2B4" gives "0001A2B4", that is 0x1A2B4. If fewer than ten characters
            // follow the label, Substring throws.
            string strTmp = strRegister.Substring(iBegin + "R14: ".Length + 2, 8);
            int iTmp = 0;
            try
            {
                iTmp = int.Parse(strTmp, System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            catch
            {
                throw new Exception("Register中的\"" + strTmp + "\"不能转化为int数据，请检查log是否正确，多谢！");
            }
            finally
            {
            }

            // An address outside the map's range adds only an empty line, so the heading has no
            // name under it.
            strRet += FindAddr(iTmp);
            strRet += "\r\n";




            //analysis Fault instruction
            strRet += "Fault instruction:\r\n";
            iBegin = strRegister.IndexOf("Fault instruction: ");
            if (-1 == iBegin)
            {
                throw new Exception("Register中没有\"Fault instruction: \"，请检查log是否正确，多谢！");
            }
            strTmp = strRegister.Substring(iBegin + "Fault instruction: ".Length + 2, 8);
            int iTmp1 = 0;
            try
            {
                iTmp1 = int.Parse(strTmp, System.Globalization.NumberStyles.AllowHexSpecifier);
            }
            catch
            {
                throw new Exception("Register中的\"" + strTmp + "\"不能转化为int数据，请检查log是否正确，多谢！");
            }
            finally
            {
            }
            strRet += FindAddr(iTmp1);
            strRet += "\r\n";

            return strRet;
        }

        /// <summary>
        /// Collects hex words from lines shaped like "label: word word " and writes the name of
        /// each one FindAddr resolves, in log order with repeats kept; words that resolve to
        /// nothing are left out.
        /// </summary>
        private string AnalysisStack(string strStack)
        {
            string strRet = "\r\n";
            strRet += "CallStack list (Stack):\r\n";

            // The pattern is not anchored, so a line matches if any part of it has a colon, hex
            // groups separated by spaces, and a trailing space.
            Regex reg = new Regex(".+:( [0-9a-fA-F]+)+[ ]+");

            ArrayList arrAddrs = new ArrayList();
            string[] ret = strStack.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string lineTmp in ret)
            {
                if (!reg.IsMatch(lineTmp))
                {
                    continue;
                }

                // A line whose ": " split does not give exactly two parts, for example one with
                // another ": " earlier in it, is skipped.
                string[] ret1 = lineTmp.Split(new string[] { ": " }, StringSplitOptions.RemoveEmptyEntries);
                if (2 != ret1.Length)
                {
                    continue;
                }

                foreach (string strTmp in ret1[1].Split(new char[] { ' ' }))
                {
                    string strTmp1 = strTmp.Trim();
                    if ("" != strTmp1)
                    {
                        try
                        {
                            int iTmp = int.Parse(strTmp1, System.Globalization.NumberStyles.AllowHexSpecifier);
                            // Zero words are dropped; any word that is not hex stops the whole
                            // analysis.
                            if (0 != iTmp)
                            {
                                arrAddrs.Add(iTmp);
                            }
                        }
                        catch
                        {
                            throw new Exception("Stack: 中的\"" + strTmp1 + "\"不能转化为int数据，请检查log是否正确，多谢！");
                        }
                    }
                }
            }

            foreach (int iAddr in arrAddrs)
            {
                string strTmp = FindAddr(iAddr);
                if ("" != strTmp)
                {
                    strRet += strTmp;
                    strRet += "\r\n";
                }
            }

            return strRet;
        }

        /// <summary>
        /// Parses the CallStack part the same way AnalysisStack parses the Stack part, under its
        /// own heading; button3_Click checks the length of the result to see whether any name was
        /// added.
        /// </summary>
        private string AnalysisCallStack(string strCallStack)
        {
            string strRet = "\r\n";
            strRet += "CallStack list (CallStack):\r\n";

            Regex reg = new Regex(".+:( [0-9a-fA-F]+)+[ ]+");

            ArrayList arrAddrs = new ArrayList();
            string[] ret = strCallStack.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string lineTmp in ret)
            {
                if (!reg.IsMatch(lineTmp))
                {
                    continue;
                }

                string[] ret1 = lineTmp.Split(new string[] { ": " }, StringSplitOptions.RemoveEmptyEntries);
                if (2 != ret1.Length)
                {
                    continue;
                }

                foreach (string strTmp in ret1[1].Split(new char[] { ' ' }))
                {
                    string strTmp1 = strTmp.Trim();
                    if ("" != strTmp1)
                    {
                        try
                        {
                            int iTmp = int.Parse(strTmp1, System.Globalization.NumberStyles.AllowHexSpecifier);
                            if (0 != iTmp)
                            {
                                arrAddrs.Add(iTmp);
                            }
                        }
                        catch
                        {
                            throw new Exception("CallStack: 中的\"" + strTmp1 + "\"不能转化为int数据，请检查log是否正确，多谢！");
                        }
                    }
                }
            }

            foreach (int iAddr in arrAddrs)
            {
                string strTmp = FindAddr(iAddr);
                if ("" != strTmp)
                {
                    strRet += strTmp;
                    strRet += "\r\n";
                }
            }

            return strRet;
        }

        /// <summary>
        /// Returns the name of the symbol at iAddr or the nearest one below it, or "" outside the
        /// map's range. The scan over the sorted list records whether a smaller address has been
        /// passed; at the first larger one it takes the entry just before it, at index cnt - 2,
        /// because cnt already counts the current entry.
        /// </summary>
        private string FindAddr(int iAddr)
        {
            string strRet = "";

            if ((iAddr < m_CodeStartAddr) || (iAddr > m_CodeEndAddr))
            {
                return strRet;
            }

            bool bFind = false;
            int cnt = 0;
            // Example: with symbols 0x100 A, 0x200 B, 0x300 C and iAddr 0x250, A and B are below
            // it and C is above it at cnt 3, so index 1, B, is returned. An iAddr of 0x300 matches
            // C exactly.
            foreach (StructFuncInMap obj in m_arrFuncsInMap)
            {
                cnt++;
                if (iAddr == obj.iFuncAddr)
                {
                    strRet = obj.strFuncName;
                    break;
                }

                if (obj.iFuncAddr < iAddr)
                {
                    bFind = true;
                    continue;
                }

                if (bFind)
                {
                    if (cnt >= 2)
                    {
                        StructFuncInMap objTmp = (StructFuncInMap)m_arrFuncsInMap[cnt - 2];
                        strRet = objTmp.strFuncName;
                    }
                    break;
                }
            }

            return strRet;
        }

        /// <summary>
        /// Shows a fixed help message box and changes no state.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            MessageBox.Show("欢迎使用rebuild callstack工具！\nAuthor : Ming Chen(dev10001)/Team_A1; \nVersion : 1.03; \nChangelist:\n ☆ 修正了前面有时间的时候不能解析callstack的bug; \n ☆ 增加了log打乱后的错误提示功能; \n ☆ 增加dabort/iabort/assert/undef的callstack的解析; \n ☆ 有任何建议，欢迎提出，我会记下了，稍微有空，就会改进。", "帮助");
        }
        #endregion
        /// <summary>
        /// Clears only the input box; the output and the log saved in config.xml stay as they are.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            tBoxInput.Text = "";
        }
    }
}
