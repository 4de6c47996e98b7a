/*
 * Tests the main form by running it in a fresh temporary working directory, typing into its
 * controls by name, clicking the create button and comparing the bytes of news.kn. Windows the
 * form opens are closed from a timer or an idle handler, which records their titles so that the
 * call that opened them can return. Each test gets its own form and directory, and Dispose
 * restores the previous working directory.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace KONews.Tests
{
    public class MainTests : IDisposable
    {
        private readonly string oldDirectory = Environment.CurrentDirectory;
        /// <summary>
        /// A random name under the temp path keeps each test's news.kn apart from every other
        /// test's file.
        /// </summary>
        private readonly string workDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly main form = new main();

        /// <summary>
        /// Show the form in an empty working directory.
        /// </summary>
        public MainTests()
        {
            Directory.CreateDirectory(workDirectory);
            // The tests read news.kn by a relative path, so they expect the form to write it into
            // this directory.
            Environment.CurrentDirectory = workDirectory;
            form.Show();
        }

        public void Dispose()
        {
            form.Dispose();
            Environment.CurrentDirectory = oldDirectory;
            // The working directory is restored first because Windows will not delete a directory
            // that is still the current one.
            Directory.Delete(workDirectory, true);
        }

        private void Type(string name, string text)
        {
            // Find searches nested controls too, and indexing with 0 throws if no control has that
            // name.
            form.Controls.Find(name, true)[0].Text = text;
        }

        /// <summary>
        /// Close the first open window other than the form and return its title, or null.
        /// </summary>
        private string CloseOtherWindow()
        {
            // The method returns right after the first Close, so the collection is never walked
            // again once it has changed.
            foreach (Form open in Application.OpenForms)
            {
                if (open != form)
                {
                    string title = open.Text;
                    open.Close();
                    return title;
                }
            }
            return null;
        }

        /// <summary>
        /// Click "Create News File" and return the caption of the message box it shows, or null.
        /// </summary>
        private string Create()
        {
            string caption = null;
            Timer timer = new Timer { Interval = 100 };
            // The timer ticks only while messages are pumped during the click, and ?? keeps a
            // caption found earlier when a later tick finds no window.
            timer.Tick += (s, e) => caption = CloseOtherWindow() ?? caption;
            timer.Start();
            ((Button)form.Controls.Find("btn_createnews", true)[0]).PerformClick();
            timer.Dispose();
            return caption;
        }

        [Fact]
        public void StartOpensTheNewsCreator()
        {
            string title = null;
            EventHandler close = (s, e) => title = CloseOtherWindow() ?? title;
            // The form that Main creates is not this test's form, so closing it on idle ends
            // Application.Run and records its title.
            Application.Idle += close;
            try
            {
                typeof(main).Assembly.EntryPoint.Invoke(null, null);
            }
            finally
            {
                // Removing the handler in finally stops it from closing windows in later tests.
                Application.Idle -= close;
            }
            Assert.Equal("News Creator, Cysanor 2009", title);
        }

        [Fact]
        public void CreateWritesTheLoginNotice()
        {
            Type("newsb1Title", "Hi");
            Type("newsb1Text", "one\ntwo");
            Type("newsb2Title", "B2");
            Type("newsb2Text", "x");

            Assert.Null(Create());

            // name length, name, body length, then each title and its text lines
            byte[] expected = Encoding.ASCII.GetBytes("\x0C\0Login Notice" + "\x1D\0"
                + "Hi#\0\n" + "one\n\0" + "two\n\0" + "#\0\n"
                + "B2#\0\n" + "x\n\0" + "#\0\n");
            // The body length is 0x1D, which is 29: 5+5+5+3 bytes for the first box and 5+3+3 for
            // the second.
            Assert.Equal(expected, File.ReadAllBytes("news.kn"));
        }

        [Theory]
        [InlineData("B2", "", "B2#\0\n\n\0#\0\n")]
        [InlineData("", "lost", "")]
        public void CreateKeepsEachTextUnderItsOwnTitle(string title, string text, string written)
        {
            Type("newsb1Text", "one");
            Type("newsb2Title", title);
            Type("newsb2Text", text);
            Type("newsb3Title", "C3");
            Type("newsb3Text", "x");

            Assert.Null(Create());
            string body = written + "C3#\0\nx\n\0#\0\n";
            // The body length is written as a single char, for example 10+11=21 in the first case
            // and 11 in the second.
            Assert.Equal(Encoding.ASCII.GetBytes("\x0C\0Login Notice" + (char)body.Length + "\0" + body), File.ReadAllBytes("news.kn"));
        }

        [Theory]
        [InlineData("Hi", "")]
        [InlineData("", "text")]
        public void CreateRefusesAnEmptyBoxOneOrNoTitle(string title, string text)
        {
            Type("newsb1Title", title);
            Type("newsb1Text", text);

            Assert.Equal("KONews - Error", Create());
            Assert.False(File.Exists("news.kn"));
        }

        [Fact]
        public void DoubleClickOnNewsBoxThreeRenamesTheWindow()
        {
            Control box = form.Controls.Find("groupBox6", true)[0];
            // OnDoubleClick is protected, so reflection raises the event without any mouse input.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(box, new object[] { EventArgs.Empty });

            Assert.Equal("KONews - Liek fish.", form.Text);
        }
    }
}
