/*
 * Drives FrmLord in-process with xUnit. Each test gets a new form and its own temp folder of
 * generated PDFs. Toolbar buttons, context-menu items and drag-drop are triggered directly or
 * through reflection. A 50 ms WinForms timer answers each dialog that appears: message boxes are
 * recorded as "caption|text" and dismissed, and other dialogs go to _onDialog. Waiting uses
 * PumpUntil. Update checks go through a loopback proxy, so no request leaves the machine.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Pdf2Images.Tests
{
    public class FrmLordTests : IDisposable
    {
        /// <summary>
        /// Unique per test instance so outputs never collide; Dispose deletes it recursively.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "pdf2images-" + Guid.NewGuid().ToString("N"));
        private readonly FrmLord _frm = new FrmLord();
        private readonly ListView _lv;
        private readonly List<string> _messages = new List<string>();     // 已应答的消息框："标题|内容"
        /// <summary>
        /// AnswerDialogs adds each handled form here; Add returns false for a form already
        /// answered, so a form still visible on a later tick is skipped.
        /// </summary>
        private readonly HashSet<Form> _answered = new HashSet<Form>();
        /// <summary>
        /// The timer ticks on the UI thread even while a modal dialog runs its own message loop,
        /// which is how blocking ShowDialog and MessageBox calls get answered.
        /// </summary>
        private readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>
        /// Must be assigned before an action opens any dialog other than a message box.
        /// </summary>
        private Action<Form> _onDialog;                                    // 应答其他对话框

        public FrmLordTests()
        {
            // 更新线程只连本机已关闭的端口
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:9");
            // Deleting the saved settings makes the settings dialog start from ConfigInfo's
            // defaults, which the settings test expects as "150 90 Jpg".
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigInfo.json"));
            Directory.CreateDirectory(_dir);
            _timer.Tick += (s, e) => AnswerDialogs();
            // Started before Show so that dialogs raised during startup are also answered.
            _timer.Start();
            _frm.Show();
            // 等Shown启动的更新检查结束，以免它的请求落到测试自己的镜像上
            FieldInfo thread = typeof(FrmLord).GetField("_thread", BindingFlags.Instance | BindingFlags.NonPublic);
            // The private _thread field stays null until startup creates the update thread, so the
            // pump waits for it before joining.
            PumpUntil(() => thread.GetValue(_frm) != null);
            ((Thread)thread.GetValue(_frm)).Join();
            _lv = (ListView)Find("lvFiles");
        }

        public void Dispose()
        {
            _timer.Dispose();
            _frm.Dispose();
            Directory.Delete(_dir, true);
        }

        private Control Find(string name)
        {
            // Single throws when the name is missing or duplicated, so a renamed control fails the
            // test at once.
            return _frm.Controls.Find(name, true).Single();
        }

        private ToolStripItem Tool(string name)
        {
            return ((ToolStrip)Find("toolStrip1")).Items[name];
        }

        // 打开右键菜单（触发Opening）后取菜单项
        private ToolStripItem Menu(string name)
        {
            // Calling the protected OnOpening runs the form's Opening handler, which sets each
            // item's Enabled state as a real right-click would.
            typeof(ToolStripDropDown).GetMethod("OnOpening", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_lv.ContextMenuStrip, new object[] { new CancelEventArgs() });
            return _lv.ContextMenuStrip.Items[name];
        }

        private void AnswerDialogs()
        {
            // ToList takes a snapshot first, because answering a dialog closes it and changes
            // Application.OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f != _frm && f.Visible && _answered.Add(f)).ToList())
            {
                // Only the runtime's message-box form has a private msgbox_text field; any other
                // form is passed to _onDialog.
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text == null)
                {
                    _onDialog(form);
                    continue;
                }
                // Mono的消息框：记下内容，点最后一个按钮（确定，或是/否中的否）
                _messages.Add(form.Text + "|" + text.GetValue(form));
                // The buttons array can hold null slots, so the last non-null entry is the OK or
                // No button.
                var buttons = (Button[])form.GetType().GetField("buttons", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                buttons.Last(b => b != null).PerformClick();
            }
        }

        private void PumpUntil(Func<bool> done)
        {
            // Gives up after 60 seconds, and the assert then fails the test.
            DateTime end = DateTime.Now.AddSeconds(60);
            while (!done() && DateTime.Now < end)
            {
                // DoEvents lets timer ticks, Invoke calls from worker threads and control events
                // run while this thread waits.
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        // 写一个每页200x100点、带文字的PDF
        private string Pdf(string name, int pages = 1)
        {
            string path = Path.Combine(_dir, name);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Object numbers are 1 for the catalog, 2 for the page tree and 3 for the font; page i
            // is 4+2i and its content stream is 5+2i. With pages=2 the Kids array is [4 0 R 6 0 R]
            // and the contents are objects 5 and 7.
            var objects = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", Enumerable.Range(0, pages).Select(i => (4 + 2 * i) + " 0 R")) + "] /Count " + pages + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            for (int i = 0; i < pages; i++)
            {
                string content = "BT /F1 24 Tf 20 40 Td (Page " + (i + 1) + ") Tj ET";
                objects.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 100] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * i) + " 0 R >>");
                // The content is ASCII, so its character count equals the byte Length that the
                // stream dictionary declares.
                objects.Add("<< /Length " + content.Length + " >>\nstream\n" + content + "\nendstream");
            }
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Count; i++)
            {
                // Each xref entry needs the byte offset of its object's header; string length
                // equals byte offset because the whole file is written as ASCII.
                offsets.Add(pdf.Length);
                pdf.Append((i + 1) + " 0 obj\n" + objects[i] + "\nendobj\n");
            }
            int xref = pdf.Length;
            // Entry 0 is the free-list head, so Size and the subsection count are objects.Count+1.
            pdf.Append("xref\n0 " + (objects.Count + 1) + "\n0000000000 65535 f \n");
            // D10 gives the ten-digit offset field of the fixed-width xref entries.
            offsets.ForEach(o => pdf.Append(o.ToString("D10") + " 00000 n \n"));
            pdf.Append("trailer\n<< /Size " + (objects.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            File.WriteAllText(path, pdf.ToString(), Encoding.ASCII);
            return path;
        }

        private void Drop(params string[] paths)
        {
            var args = new DragEventArgs(new DataObject(DataFormats.FileDrop, paths), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            // The protected OnDragDrop raises DragDrop on the list view, so the form's drop
            // handler runs without a real drag.
            typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_lv, new object[] { args });
        }

        private List<string> Rows()
        {
            // In virtual mode Items[i] is produced by the form's RetrieveVirtualItem handler, so
            // this reads the form's backing list.
            return Enumerable.Range(0, _lv.VirtualListSize).Select(i => _lv.Items[i].Text).ToList();
        }

        private void Select(params int[] indices)
        {
            foreach (int i in indices)
            {
                _lv.SelectedIndices.Add(i);
            }
        }

        // 在参数设置对话框中填值后点按钮
        private Action<Form> Settings(string button, int dpi = 0, int quality = 0, string format = null, List<string> shown = null)
        {
            // Applies DPI and quality only when a format is given; shown records the values the
            // dialog displayed before any change, for example "150 90 Jpg".
            return f =>
            {
                var numDpi = (NumericUpDown)f.Controls.Find("numDpi", true).Single();
                var numQuality = (NumericUpDown)f.Controls.Find("numQuality", true).Single();
                var cboFormat = (ComboBox)f.Controls.Find("cboFormat", true).Single();
                shown?.Add(numDpi.Value + " " + numQuality.Value + " " + cboFormat.Text);
                if (format != null)
                {
                    numDpi.Value = dpi;
                    numQuality.Value = quality;
                    cboFormat.SelectedItem = format;
                }
                ((Button)f.Controls.Find(button, true).Single()).PerformClick();
            };
        }

        private void Convert()
        {
            // Conversion reports its end with one message box, either success or failure, so the
            // wait is for the message count to grow.
            int before = _messages.Count;
            Tool("btnConvert").PerformClick();
            PumpUntil(() => _messages.Count > before);
        }

        [Fact]
        public void Start_ShowsToolbarFileListAndStatusBar()
        {
            Assert.Equal(new[] { "添加PDF文档", "开始PDF转图片", "清空全部", "移除选中项" },
                ((ToolStrip)Find("toolStrip1")).Items.OfType<ToolStripButton>().Select(i => i.Text));
            Assert.IsType<ToolStripProgressBar>(Tool("progressBar"));
            Assert.True(_lv.VirtualMode);
            Assert.Equal("文档名称", _lv.Columns.Cast<ColumnHeader>().Single().Text);
            Assert.Equal("联系客服", ((StatusStrip)Find("statusStrip1")).Items[0].Text);
        }

        [Fact]
        public void AddPdfs_ByDropAndDialog_ListsEachPathOnce()
        {
            string a = Pdf("a.pdf"), b = Pdf("sub/deep/B.PDF"), c = Pdf("c.pdf");
            File.WriteAllText(Path.Combine(_dir, "sub", "notes.txt"), "x");

            // 文件夹递归查找，已列出的路径不分大小写只列一次，非PDF文件跳过
            Drop(Path.Combine(_dir, "sub"), a, a.ToUpper(), Path.Combine(_dir, "sub", "notes.txt"));
            Assert.Equal(new[] { "B.PDF", "a.pdf" }, Rows());
            // Image index 0 is the first icon in the list view's image list.
            Assert.Equal(0, _lv.Items[0].ImageIndex);

            // 添加PDF文档：多选文件对话框
            _onDialog = f =>
            {
                // The editable combo box is the file-name box; two quoted paths select both files,
                // and since a is already listed only c is added.
                f.Controls.OfType<ComboBox>().First(x => x.DropDownStyle != ComboBoxStyle.DropDownList).Text = "\"" + a + "\" \"" + c + "\"";
                ((IButtonControl)f.AcceptButton).PerformClick();
            };
            Tool("btnAdd").PerformClick();
            Assert.Equal(new[] { "B.PDF", "a.pdf", "c.pdf" }, Rows());
        }

        [Fact]
        public void RemoveSelected_RemovesThoseRows_AndWarnsWithNothingSelected()
        {
            Drop(Pdf("1.pdf"), Pdf("2.pdf"), Pdf("3.pdf"));
            // Removing rows 0 and 2 of 1.pdf, 2.pdf and 3.pdf leaves only 2.pdf.
            Select(0, 2);
            Menu("menuRemoveItems").PerformClick();
            Assert.Equal(new[] { "2.pdf" }, Rows());

            _lv.SelectedIndices.Clear();
            Tool("btnRemoveItems").PerformClick();
            // With nothing selected the toolbar button only warns and leaves the list unchanged.
            Assert.Equal(new[] { "提示|请先选中要移除的文档！" }, _messages);
            Assert.Equal(new[] { "2.pdf" }, Rows());
        }

        [Fact]
        public void ClearAll_EmptiesTheList_AndAClearedFileCanBeAddedAgain()
        {
            string a = Pdf("a.pdf");
            Drop(a, Pdf("b.pdf"));
            Tool("btnClearAll").PerformClick();
            Assert.Empty(Rows());

            // Clearing also forgets the listed paths, so the duplicate check accepts a again.
            Drop(a);
            Assert.Equal(new[] { "a.pdf" }, Rows());
            Menu("menuClearAll").PerformClick();
            Assert.Empty(Rows());
        }

        [Fact]
        public void ContextMenu_EnablesItemsBySelectionAndList()
        {
            string[] names = { "menuOpenFile", "menuOpenPath", "menuRemoveItems", "menuClearAll" };
            Assert.All(names, n => Assert.False(Menu(n).Enabled));

            Drop(Pdf("a.pdf"));
            // With rows but no selection only Clear All is enabled; selecting a row enables the
            // rest.
            Assert.Equal(new[] { false, false, false, true }, names.Select(n => Menu(n).Enabled));

            Select(0);
            Assert.All(names, n => Assert.True(Menu(n).Enabled));
        }

        [Fact]
        public void OpenPath_OpensOneExplorerPerFolder_SelectingItsFirstSelectedFile()
        {
            // 记录调用的explorer.exe，放在PATH最前
            string bin = Path.Combine(_dir, "bin"), calls = Path.Combine(bin, "calls.txt");
            Directory.CreateDirectory(bin);
            // A shell script named explorer.exe appends its arguments to calls.txt on each run;
            // chmod and the ':' PATH separator assume a Unix-like system.
            File.WriteAllText(Path.Combine(bin, "explorer.exe"), "#!/bin/sh\necho \"$@\" >> \"" + calls + "\"\n");
            System.Diagnostics.Process.Start("chmod", "+x " + Path.Combine(bin, "explorer.exe")).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                string a = Pdf("one/a.pdf"), b = Pdf("two/b.pdf"), c = Pdf("one/c.pdf");
                Drop(a, b, c);
                Select(0, 1, 2);
                Menu("menuOpenPath").PerformClick();
                // Three files in two folders must give two calls; c shares a's folder, so only a
                // is passed there.
                PumpUntil(() => File.Exists(calls) && File.ReadAllLines(calls).Length == 2);
                // The pause lets any extra call show up before the check for exactly two lines.
                Thread.Sleep(500);
                // Sorted, because the two processes may finish in either order.
                Assert.Equal(new[] { "/select," + a, "/select," + b }, File.ReadAllLines(calls).OrderBy(l => l));
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void Convert_WithEmptyList_WarnsAndOpensNoSettings()
        {
            _onDialog = f =>
            {
                // Records the name of any non-message dialog, so the assertion proves that the
                // settings dialog never opened.
                _messages.Add(f.Name);
                f.Close();
            };
            Tool("btnConvert").PerformClick();
            Assert.Equal(new[] { "提示|请先添加PDF文档！" }, _messages);
        }

        [Fact]
        public void Convert_WritesEveryPageOfEveryPdf_ThenSaysSuccess()
        {
            string a = Pdf("a.pdf", 2), b = Pdf("more/b.pdf");
            Drop(a, b);
            _onDialog = Settings("btnOK", 144, 90, "Png");
            Convert();

            Assert.Equal(new[] { "提示|转换成功" }, _messages);
            // The progress bar counts documents, not pages: two PDFs give 2 although there are
            // three pages.
            Assert.Equal(2, ((ToolStripProgressBar)Tool("progressBar")).Value);
            // Controls are enabled again once conversion ends.
            Assert.All(_frm.Controls.Cast<Control>(), c => Assert.True(c.Enabled));
            foreach (string page in new[] { "a/1.Png", "a/2.Png", "more/b/1.Png" })
            {
                using (var image = Image.FromFile(Path.Combine(_dir, page)))
                {
                    Assert.Equal(ImageFormat.Png, image.RawFormat);
                    Assert.Equal(new Size(400, 200), image.Size);    // 144 DPI：200x100点放大2倍
                }
            }
            // a.pdf has two pages, so no third image exists.
            Assert.False(File.Exists(Path.Combine(_dir, "a/3.Png")));
        }

        [Fact]
        public void Convert_OfAPdfThatIsNoPdf_ShowsTheFailure_AndEnablesControls()
        {
            string bad = Path.Combine(_dir, "bad.pdf");
            // A text file with a .pdf extension gets into the list but fails when the reader opens
            // it.
            File.WriteAllText(bad, "not a pdf");
            Drop(bad);
            _onDialog = Settings("btnOK");
            Convert();

            Assert.StartsWith("提示|", _messages.Single());
            Assert.NotEqual("提示|转换成功", _messages.Single());
            Assert.All(_frm.Controls.Cast<Control>(), c => Assert.True(c.Enabled));
        }

        [Fact]
        public void Settings_ShowSavedValues_OkSavesAndConverts_CancelDoesNeither()
        {
            // The extension follows the chosen format name, here "Jpeg".
            string jpeg = Path.Combine(_dir, "a", "1.Jpeg");
            Drop(Pdf("a.pdf"));
            var shown = new List<string>();

            _onDialog = Settings("btnOK", 72, 10, "Jpeg", shown);
            Convert();
            long small = new FileInfo(jpeg).Length;
            using (var image = Image.FromFile(jpeg))
            {
                Assert.Equal(ImageFormat.Jpeg, image.RawFormat);
                Assert.Equal(new Size(200, 100), image.Size);
            }

            _onDialog = Settings("btnOK", 72, 100, "Jpeg", shown);
            Convert();
            // The same page is overwritten at quality 100, and the file is expected to be larger
            // than at quality 10.
            Assert.True(new FileInfo(jpeg).Length > small);

            // Cancel neither saves nor converts, so the next dialog still shows 72 100 Jpeg and no
            // message is added.
            _onDialog = Settings("btnCancel", 300, 50, "Png", shown);
            Tool("btnConvert").PerformClick();
            _onDialog = Settings("btnCancel", shown: shown);
            Tool("btnConvert").PerformClick();

            Assert.Equal(new[] { "150 90 Jpg", "72 10 Jpeg", "72 100 Jpeg", "72 100 Jpeg" }, shown);
            // Only the two OK runs produced messages.
            Assert.Equal(2, _messages.Count);
            Assert.False(Directory.Exists(Path.Combine(_dir, "a", "1.Png")));
        }

        // 本机的更新镜像：经代理收到请求，按主机名回复，null为404
        private List<string> CheckForUpdate(Func<string, string> reply)
        {
            // The server thread fills this list; it is read only after Join.
            var hosts = new List<string>();
            // Port 0 lets the system choose a free port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var server = new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        using (TcpClient client = listener.AcceptTcpClient())
                        using (var reader = new StreamReader(client.GetStream()))
                        {
                            var uri = new Uri(reader.ReadLine().Split(' ')[1]);
                            // Skips the headers up to the blank line that ends them.
                            while (reader.ReadLine() != "") { }
                            hosts.Add(uri.Host + uri.PathAndQuery);
                            string body = reply(uri.Host);
                            // A null reply becomes a 404 with Content-Length 0; Connection: close
                            // ends each exchange after one response.
                            byte[] response = Encoding.UTF8.GetBytes((body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK")
                                + "\r\nContent-Length: " + Encoding.UTF8.GetByteCount(body ?? "") + "\r\nConnection: close\r\n\r\n" + body);
                            client.GetStream().Write(response, 0, response.Length);
                        }
                    }
                }
                catch (Exception) { }   // Stop()之后Accept抛出异常（随时机不同，类型不同），服务结束
            });
            server.Start();
            // Every mirror request from the form now reaches this listener.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            // Runs the check on the test thread; stopping the listener afterwards makes
            // AcceptTcpClient throw, which ends the server loop.
            _frm.updateCheckService();
            listener.Stop();
            server.Join();
            return hosts;
        }

        [Fact]
        public void UpdateCheck_ShowsTheReleaseOfTheFirstMirrorThatAnswers()
        {
            var hosts = CheckForUpdate(host => host == "www.mirror1.example" ? null
                : "{\"Message\":\"发现新版本 " + host + "\",\"Caption\":\"升级\",\"Url\":\"http://127.0.0.1:9/\",\"Enforced\":false}");
            // The first mirror answers 404, so the second is asked, and both requests carry the
            // same path and query.
            Assert.Equal(new[] { "www.mirror1.example", "www.mirror2.example" }.Select(h => h + "/softs/pdf2images.aspx?version=20260913&userid="), hosts);
            Assert.Equal(new[] { "升级|发现新版本 www.mirror2.example" }, _messages);
        }

        [Fact]
        public void UpdateCheck_ShowsNothing_ForAnEmptyReplyAReplyWithoutMessageOrNoMirror()
        {
            // Each call records one request: after a 200 reply no further mirror is tried, even
            // when the reply is empty or has no Message.
            Assert.Single(CheckForUpdate(host => ""));
            Assert.Single(CheckForUpdate(host => "{\"Caption\":\"升级\",\"Enforced\":true}"));
            // The listener is stopped, so the proxy connection is refused for every mirror.
            _frm.updateCheckService();      // 代理端口已关闭，没有镜像可达
            Assert.Empty(_messages);
        }
    }
}
