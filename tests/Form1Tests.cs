/*
 * Tests Form1 end to end. Each test writes config.xml beside the test executable and map files
 * into its own temporary folder, then shows the form. It then sets text boxes, clicks buttons by
 * name, and compares the output box, the saved config and the recorded message-box text. While a
 * button's handler blocks in a modal window, the Click helper's timer closes that window. Dispose
 * closes the form and deletes the folder and the config file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace DataAbort_StackReducer.Tests
{
    /// <summary>
    /// Drives Form1 as the program does: config.xml beside the running exe, the form shown, its
    /// buttons clicked. Modal boxes are closed (and file dialogs accepted) by a timer, which keeps
    /// the text of every message box.
    /// </summary>
    public class Form1Tests : IDisposable
    {
        /// <summary>
        /// With this map, the stack word 0x00008210 lies between do_work at 0x8201 and idle at
        /// 0x8301, so it resolves to do_work.
        /// </summary>
        private const string MAP =
            "==============================================================================\r\n" +
            "\r\n" +
            "Image Symbol Table\r\n" +
            "\r\n" +
            "    Local Symbols\r\n" +
            "\r\n" +
            "    Symbol Name                              Value     Ov Type        Size  Object(Section)\r\n" +
            "\r\n" +
            "    idle                                     0x00008301   Thumb Code    16  work.o(.text)\r\n" +
            "    vectors                                  0x00000000   ARM Code      64  init.o(RESET)\r\n" +
            "    main                                     0x00008151   Thumb Code    40  main.o(.text)\r\n" +
            "    buffer                                   0x20000000   Data        1024  main.o(.bss)\r\n" +
            "    do_work                                  0x00008201   Thumb Code    80  work.o(.text)\r\n" +
            "\r\n" +
            "==============================================================================\r\n" +
            "    late                                     0x00009001   Thumb Code    16  late.o(.text)\r\n";

        /// <summary>
        /// R14 0x00008157 lies just above main at 0x8151, so it gives main. The fault address
        /// 0x00008201 is do_work's exact start. Among the stack words, 0x00008210 gives do_work and
        /// 0x00008151 gives main.
        /// </summary>
        private const string LOG =
            "======= EXCEPTION ======\r\n" +
            "R0: 0x00000000 R14: 0x00008157\r\n" +
            "Fault instruction: 0x00008201\r\n" +
            "Stack: \r\n" +
            "0012ff00: 00000000 00008210 00009001 \r\n" +
            "0012ff0c: 00008151 \r\n";

        /// <summary>
        /// Expected output for LOG: the two register lines, followed by the Stack list.
        /// </summary>
        private const string REGISTERS = "Return instruction:\r\nmain\r\nFault instruction:\r\ndo_work\r\n";
        private const string STACK_LIST = "\r\nCallStack list (Stack):\r\ndo_work\r\nmain\r\n";

        /// <summary>
        /// Start writes this file before it constructs the form. The first test expects the boxes
        /// to be filled from it by the time Show returns.
        /// </summary>
        private string m_strConfig = Path.Combine(Application.StartupPath, "config.xml");
        /// <summary>
        /// Each test instance gets a fresh GUID folder, so map files from different tests never
        /// share a path.
        /// </summary>
        private string m_strDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        /// <summary>
        /// Each entry is the box's caption, then ": ", then its text.
        /// </summary>
        private List<string> m_lstMessages = new List<string>();
        private Form1 m_form;

        public Form1Tests()
        {
            Directory.CreateDirectory(m_strDir);
        }

        public void Dispose()
        {
            if (null != m_form)
            {
                m_form.Dispose();
            }
            Directory.Delete(m_strDir, true);
            File.Delete(m_strConfig);
        }

        private string WriteMap(string strName, string strText)
        {
            string strPath = Path.Combine(m_strDir, strName);
            File.WriteAllText(strPath, strText);
            return strPath;
        }

        private void Start(string strMapFileName, string strStack)
        {
            XmlDocument doc = new XmlDocument();
            // Start builds both elements with empty values and then sets them with SetAttribute.
            // The first test expects LOG, line breaks included, to come back unchanged in
            // tBoxInput.
            doc.LoadXml("<config><MapFileName value=\"\" /><StackString value=\"\" /></config>");
            doc.DocumentElement["MapFileName"].SetAttribute("value", strMapFileName);
            doc.DocumentElement["StackString"].SetAttribute("value", strStack);
            doc.Save(m_strConfig);

            m_form = new Form1();
            m_form.Show();
        }

        private string ReadConfig(string strName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(m_strConfig);
            return doc.DocumentElement[strName].GetAttribute("value");
        }

        private TextBox Box(string strName)
        {
            // The lookup searches only the form's direct child controls by name.
            return (TextBox)m_form.Controls[strName];
        }

        private void Click(string strButton)
        {
            // A Forms timer ticks on the UI thread. A modal window opened inside PerformClick
            // pumps messages, so ticks still run while the click is blocked. If the handler opens
            // no modal window, the click returns before any tick and the timer is disposed unused.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                // OpenForms is copied first because closing a form changes that collection during
                // the loop.
                foreach (Form form in new List<Form>(Application.OpenForms.Cast<Form>()))
                {
                    if (form == m_form)
                    {
                        continue;
                    }
                    // A form with a private msgbox_text field is treated as a message box. Other
                    // windows are accepted through their AcceptButton instead.
                    FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (null != field)
                    {
                        // An empty caption produces entries such as ": Invalid data abort string".
                        m_lstMessages.Add(form.Text + ": " + field.GetValue(form));
                        form.Close();
                    }
                    else if (null != form.AcceptButton)
                    {
                        form.AcceptButton.PerformClick();
                    }
                }
            };
            timer.Start();
            ((Button)m_form.Controls[strButton]).PerformClick();
            timer.Dispose();
        }

        private string Analyse(string strStack)
        {
            // Each call replaces the input box and returns whatever button3 leaves in the output
            // box.
            Box("tBoxInput").Text = strStack;
            Click("button3");
            return Box("tBoxOutput").Text;
        }

        [Fact]
        public void Start_FillsMapFileAndLogFromConfig()
        {
            Start("/maps/map.txt", LOG);

            Assert.Equal("/maps/map.txt", Box("tBoxMapFile").Text);
            Assert.Equal(LOG, Box("tBoxInput").Text);
        }

        [Fact]
        public void Analyse_ResolvesRegistersAndStackAndSavesLog()
        {
            Start(WriteMap("map.txt", MAP), "");

            // Between two starts gives the lower function, an exact start gives that function;
            // zero words, addresses past the last start and lines outside Local Symbols are left out.
            Assert.Equal(REGISTERS + STACK_LIST, Analyse(LOG));
            // A valid log opens no message box.
            Assert.Empty(m_lstMessages);
            // The analysed log is written back to config.xml as StackString.
            Assert.Equal(LOG, ReadConfig("StackString"));
        }

        [Fact]
        public void Analyse_CallStackPart_GivesCallStackListElseStackList()
        {
            Start(WriteMap("map.txt", MAP), "");

            // 0x00008301 is idle's exact start and 0x00008151 is main's, so the CallStack list
            // reads idle, main.
            Assert.Equal(REGISTERS + "\r\nCallStack list (CallStack):\r\nidle\r\nmain\r\n",
                Analyse(LOG + "CallStack: \r\n0012ff20: 00008301 00008151 \r\n"));
            // No CallStack word in the map's range: the Stack list is shown instead.
            Assert.Equal(REGISTERS + STACK_LIST, Analyse(LOG + "CallStack: \r\n0012ff20: 00009001 \r\n"));
        }

        [Fact]
        public void Analyse_InvalidLog_ShowsMessage()
        {
            Start(WriteMap("map.txt", MAP), "");

            // Empty input opens a box with an empty caption.
            Analyse("");
            Assert.Equal(new[] { ": Invalid data abort string" }, m_lstMessages);

            m_lstMessages.Clear();
            // The extra word carries a 0x prefix, so converting it fails. The message quotes both
            // the section name and the word.
            Analyse(LOG + "0012ff10: 00008151 0x00008152 \r\n");
            Assert.Single(m_lstMessages);
            Assert.Contains("Stack: 中的\"0x00008152\"不能转化为int数据", m_lstMessages[0]);
        }

        [Fact]
        public void ChooseMap_SavesPathAndReplacesSymbols()
        {
            Start(WriteMap("map.txt", MAP), "");
            Analyse(LOG);

            string strMap2 = WriteMap("map2.txt", MAP.Replace("do_work", "handler"));
            Box("tBoxMapFile").Text = strMap2;
            // button2 stores the typed path in config.xml's MapFileName and loads symbols from
            // that file.
            Click("button2");

            Assert.Equal(strMap2, ReadConfig("MapFileName"));
            string strMap2Output = REGISTERS.Replace("do_work", "handler") + STACK_LIST.Replace("do_work", "handler");
            Assert.Equal(strMap2Output, Analyse(LOG));

            // A map that fails to parse shows the error, and the symbols read before it do not
            // stay for the next map.
            Box("tBoxMapFile").Text = WriteMap("bad.txt", "    Local Symbols\r\n" +
                "    other 0x00008155 Thumb Code 4 other.o(.text)\r\n" +
                "    main 0x0000815G Thumb Code 40 main.o(.text)\r\n");
            Click("button2");
            Assert.Single(m_lstMessages);
            Assert.Contains("FormatException", m_lstMessages[0]);

            // The box is reset to the good map without clicking button2, and Analyse must still
            // give the handler output.
            Box("tBoxMapFile").Text = strMap2;
            Assert.Equal(strMap2Output, Analyse(LOG));
        }

        [Fact]
        public void Clear_EmptiesInputOnly()
        {
            Start("", LOG);
            Box("tBoxOutput").Text = STACK_LIST;

            // button4 must clear tBoxInput while leaving tBoxOutput untouched.
            Click("button4");

            Assert.Equal("", Box("tBoxInput").Text);
            Assert.Equal(STACK_LIST, Box("tBoxOutput").Text);
        }

        [Fact]
        public void About_ShowsHelpBox()
        {
            Start("", "");

            // button1 opens a single box whose caption and text begin as asserted.
            Click("button1");

            Assert.Single(m_lstMessages);
            Assert.StartsWith("帮助: 欢迎使用rebuild callstack工具！", m_lstMessages[0]);
        }
    }
}
