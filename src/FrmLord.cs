/*
 * A Windows Forms window that collects PDF paths, shows them in a virtual-mode ListView and
 * converts them all to images, with at most a configured number of conversions running at once.
 * The paths live in _pdfList, and _addedPathSet is a case-insensitive copy used to reject
 * duplicates. Every edit to the two collections is followed by setting lvFiles.VirtualListSize, so
 * the list redraws rows straight from _pdfList by index. After the form is shown, a background
 * thread asks a list of servers for update information and may show a message, open a web page or
 * end the process.
 */
using Newtonsoft.Json;
using Pdf2Images.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Pdf2Images
{
    public class FrmLord : Form
    {
        //1 定义变量
        private readonly List<string> _pdfList = new List<string>();                             // 保存PDF文档列表

        /// <summary>
        /// Mirrors _pdfList for fast duplicate checks, ignoring case, so "A.pdf" and "a.pdf" in one
        /// folder count as one entry; every add, remove and clear must change both collections
        /// together.
        /// </summary>
        private readonly HashSet<string> _addedPathSet = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Stays -1 until LoadPdfIcon adds an icon successfully.
        /// </summary>
        private int _pdfImgIndex = -1;                                 // 文档图标在ImageList中的索引
        /// <summary>
        /// Uses the default, case-sensitive comparer, unlike _addedPathSet.
        /// </summary>
        private readonly HashSet<string> _iconCacheKey = new HashSet<string>();            // 缓存Key集合，避免重复添加相同图标

        /// <summary>
        /// Set only in the Shown handler, so it is still null if the form closes before it is ever
        /// shown; FormClosing checks for that.
        /// </summary>
        private Thread _thread = null;

        private IContainer components;
        private ToolStrip toolStrip1;
        private ToolStripButton btnConvert;
        private StatusStrip statusStrip1;
        private Panel panelMain;
        private ListView lvFiles;
        private ToolStripButton btnAdd;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripProgressBar progressBar;
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripStatusLabel toolStripStatusLabel3;
        private ToolStripStatusLabel toolStripStatusLabel4;
        private ToolStripStatusLabel toolStripStatusLabel5;
        private ImageList imageList;
        private ContextMenuStrip contextMenu;
        private ToolStripMenuItem menuClearAll;
        private ToolStripSeparator menuSP;
        private ToolStripMenuItem menuRemoveItems;
        private ToolStripButton btnClearAll;
        private ToolStripButton btnRemoveItems;
        private ToolStripMenuItem menuOpenFile;
        private ToolStripMenuItem menuOpenPath;

        //2 初始化窗口
        public FrmLord()
        {
            // 初始化界面控件
            InitializeComponent();

            // These run after InitializeComponent, so Sizable here replaces the FixedSingle set by
            // the designer code.
            this.MaximizeBox = true;
            this.MinimizeBox = true;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.FormBorderStyle = FormBorderStyle.Sizable;
            CheckForIllegalCrossThreadCalls = false;

            // 窗口显示完成事件
            this.Shown += (s, e) =>
            {
                // 创建更新检查线程
                _thread = new Thread(updateCheckService);
                // The update check runs off the UI thread, so slow or unreachable servers do not
                // freeze the window.
                _thread.Start();
            };

            // 窗口关闭事件
            this.FormClosing += (s, e) =>
            {
                // 如果更新检查线程还没有停止运行则强制停止
                if (_thread != null && _thread.IsAlive)
                {
                    // Runs only while the update thread is still going, for example while it waits
                    // on a server or holds a message box open.
                    _thread.Abort();
                }
            };
        }

        /// <summary>
        /// Tries the mirrors in order and stops at the first call that returns without throwing,
        /// even if it returns an empty string, in which case nothing else happens. Every exception,
        /// including the abort raised from FormClosing, is swallowed, so a failed check never
        /// reaches the user.
        /// </summary>
        public void updateCheckService()
        {
            try
            {
                // 版本号
                string versionD = "20260913";
                string userId = "";



                // 服务器地址列表
                List<string> weburl = new List<string>();
                weburl.Add("http://www.mirror1.example/softs/pdf2images.aspx?");
                weburl.Add("http://www.mirror2.example/softs/pdf2images.aspx?");
                weburl.Add("http://www.mirror3.example/softs/pdf2images.aspx?");
                weburl.Add("http://www.mirror4.example/softs/pdf2images.aspx?");
                weburl.Add("http://www.mirror5.example/softs/pdf2images.aspx?");
                weburl.Add("http://www.mirror6.example/softs/pdf2images.aspx?");

                // Json字符串
                string json = string.Empty;
                // 请求服务器
                foreach (var item in weburl)
                {
                    try
                    {
                        // Any failure here moves on to the next mirror; if all six throw, json
                        // stays empty.
                        json = Common.GetHtmlSource(item + "version=" + versionD + "&userid=" + userId, "utf-8");
                        break;
                    }
                    catch (ThreadAbortException) { }
                    catch { }
                }
                if (string.IsNullOrEmpty(json))
                {
                    return;
                }

                // 反序列化Json格式字符串
                UpdateInfo info = JsonConvert.DeserializeObject<UpdateInfo>(json);
                // A reply without a Message is ignored, whatever its other fields hold.
                if (info != null && info.Message != null)
                {
                    // An enforced update shows an OK-only box, opens the link if it is http or
                    // https, and then ends the process, so the user cannot keep working.
                    if (info.Enforced)
                    {
                        // 强制更新
                        Common.ShowMessageBox(
                            this,
                            info.Message,
                            info.Caption,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information
                        );
                        if (IsWebUrl(info.Url))
                        {
                            Common.OpenWebPage(info.Url);
                        }
                        // Runs even when the Url is missing or not a web address.
                        Process.GetCurrentProcess().Kill();
                    }
                    else
                    {
                        // 普通更新
                        if (Common.ShowMessageBox(this, info.Message, info.Caption, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {
                            if (IsWebUrl(info.Url))
                            {
                                Common.OpenWebPage(info.Url);
                            }
                        }
                    }
                }
            }
            catch (ThreadAbortException) { }
            catch { }
        }

        /// <summary>
        /// 判断是否为 http/https 网页地址
        /// </summary>
        private static bool IsWebUrl(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri)
                && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
        }

        //3 窗口加载
        private void FrmLord_Load(object sender, EventArgs e)
        {
            lvFiles.AllowDrop = true;

            lvFiles.View = View.Details;
            lvFiles.MultiSelect = true;
            lvFiles.FullRowSelect = true;
            lvFiles.SmallImageList = imageList;
            lvFiles.ContextMenuStrip = contextMenu;

            // In virtual mode the control keeps no items of its own; it raises RetrieveVirtualItem
            // for each row it needs, so VirtualListSize must never be larger than _pdfList.Count.
            lvFiles.VirtualMode = true;  // 开启虚拟模式

            lvFiles.RetrieveVirtualItem += LvFiles_RetrieveVirtualItem;

            lvFiles.Columns.Clear();
            // Sized once from the list's width at load time; the column does not follow later
            // resizing.
            lvFiles.Columns.Add("文档名称", lvFiles.Width - 10);

            // 加载PDF图标到ImageList，后续通过item.ImageIndex引用
            LoadPdfIcon();

            // 菜单按钮点击事件
            btnClearAll.Click += (ss, ee) => { ClearAll(); };
            menuClearAll.Click += (ss, ee) => { ClearAll(); };
            btnRemoveItems.Click += (ss, ee) => { RemoveItems(); };
            menuRemoveItems.Click += (ss, ee) => { RemoveItems(); };
            // Copies the selected indices before the loop, and skips entries whose file no longer
            // exists.
            menuOpenFile.Click += (ss, ee) => {
                if (lvFiles.SelectedIndices.Count == 0) return;
                var selected = lvFiles.SelectedIndices.Cast<int>().ToList();
                foreach (int i in selected)
                {
                    // A file deleted or moved since it was listed is skipped, as in 打开路径.
                    if (File.Exists(_pdfList[i]))
                    {
                        Process.Start(_pdfList[i]);
                    }
                }
            };
            menuOpenPath.Click += (ss, ee) => {
                if (lvFiles.SelectedIndices.Count == 0) return;
                var selected = lvFiles.SelectedIndices.Cast<int>().ToList();
                // Keyed by lower-cased folder, so several selected files in one folder open only
                // one Explorer window, with the first of them that still exists highlighted.
                Dictionary<string, string> openedFolders = new Dictionary<string, string>();
                foreach (int i in selected)
                {
                    string pdfPath = _pdfList[i];
                    // The folder is lower-cased so that two paths differing only in case share one
                    // key.
                    string pdfFolder = Path.GetDirectoryName(pdfPath).ToLower();
                    // A folder whose first selected file is missing can still open for a later
                    // file in it that exists.
                    if (!openedFolders.ContainsKey(pdfFolder) && File.Exists(pdfPath))
                    {
                        openedFolders.Add(pdfFolder, pdfPath);
                        Process.Start("explorer.exe", "/select,\"" + pdfPath + "\"");
                    }
                }
            };

            // 文件拖拽事件
            lvFiles.DragEnter += (ss, ee) => {
                if (ee.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    ee.Effect = DragDropEffects.Copy;
                }
                else
                {
                    ee.Effect = DragDropEffects.None;
                }
            };
            lvFiles.DragDrop += (ss, ee) => {

                // A dropped folder is searched with all its subfolders, and a dropped file is kept
                // only if its extension is .pdf in any case; anything else is ignored without a
                // message.
                foreach (string filePath in (string[])ee.Data.GetData(DataFormats.FileDrop))
                {
                    if (Directory.Exists(filePath))
                    {
                        // Filtering with Path.GetExtension keeps names such as "x.pdf.txt" out.
                        var pdfs = Directory.GetFiles(filePath, "*", SearchOption.AllDirectories).Where(f => Path.GetExtension(f).Equals(".pdf", StringComparison.OrdinalIgnoreCase));
                        foreach (var pdf in pdfs)
                        {
                            AddPdf(pdf);
                        }
                    }
                    else if (File.Exists(filePath) && Path.GetExtension(filePath).Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                    {
                        AddPdf(filePath);
                    }
                }

                // 更新LV显示的物理数据条数
                lvFiles.VirtualListSize = _pdfList.Count;
                // The row count is set once after the whole drop, since AddPdf never touches the
                // control.
                lvFiles.Invalidate();
            };

            // 菜单打开事件
            contextMenu.Opening += (ss, ee) => {
                // Open, open folder and remove need a selection; clear all needs at least one
                // listed file.
                menuRemoveItems.Enabled = lvFiles.SelectedIndices.Count > 0;
                menuOpenFile.Enabled = menuRemoveItems.Enabled;
                menuOpenPath.Enabled = menuRemoveItems.Enabled;
                menuClearAll.Enabled = _pdfList.Count > 0;
            };
        }

        /// <summary>
        /// 核心代码：告诉ListView如何渲染第index行
        /// </summary>
        private void LvFiles_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // 1. 在仓库中按行号查找数据（瞬时完成，无UI炸裂）
            string filePath = _pdfList[e.ItemIndex];

            // 2. 提取文件名
            string fileName = new FileInfo(filePath).Name;

            // 3. 动态生成ListViewItem并绑定文件名
            var item = new ListViewItem(fileName, _pdfImgIndex);

            // 4. 动态分配已添加的PDF图标凭证
            item.ImageIndex = 0;

            // The row is rebuilt on each request, so a change in _pdfList shows up at the next
            // redraw. The final ImageIndex is 0, the first image in imageList, whatever value the
            // constructor received.
            e.Item = item;
        }

        // 加载PDF图标到ImageList缓存
        private void LoadPdfIcon()
        {
            // The extension doubles as the ImageList key, so a second call reuses the stored icon
            // instead of adding another.
            string cacheKey = ".pdf";

            if (!_iconCacheKey.Contains(cacheKey))
            {
                // 方法1：从任意文件提取关联图标
                Icon pdfIcon = null;
                try
                {
                    // Asks the shell for the icon tied to a .pdf path in the temp folder; any
                    // failure leaves pdfIcon null.
                    pdfIcon = Icon.ExtractAssociatedIcon(Path.Combine(Path.GetTempPath(), "test.pdf"));
                }
                catch { }

                // If no icon came back, nothing is added and _pdfImgIndex keeps its last value.
                if (pdfIcon != null)
                {
                    imageList.Images.Add(cacheKey, pdfIcon);
                    _iconCacheKey.Add(cacheKey);

                    // 获取刚加入的PDF图标在ImageList中的索引
                    _pdfImgIndex = imageList.Images.Count - 1;
                }
            }
            else
            {
                // IndexOfKey returns -1 if the key is no longer in the ImageList.
                _pdfImgIndex = imageList.Images.IndexOfKey(cacheKey);
            }
        }

        /// <summary>
        /// 检查并添加PDF文件到列表
        /// </summary>
        private void AddPdf(string pdfPath)
        {
            // A path already listed, compared ignoring case, is skipped silently. The caller must
            // update VirtualListSize afterwards.
            if (_addedPathSet.Contains(pdfPath)) return;

            // 添加到物理仓库，由于虚拟模式按行号读取，所以此时不要刷新UI界面，性能极高
            _pdfList.Add(pdfPath);

            _addedPathSet.Add(pdfPath);
        }

        //4 转换为图片
        private void btnConvert_Click(object sender, EventArgs e)
        {
            // An empty list stops the run before the settings dialog opens.
            if (_pdfList.Count == 0)
            {
                Common.ShowMessageBox(
                    this,
                    "请先添加PDF文档！",
                    "提示",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );
                return;
            }

            // 参数设置
            // A dialog shown modally is only hidden when it closes, so it is disposed here.
            using (var frm = new FrmSetting())
            {
                // Cancel or close in the settings dialog ends the click without converting
                // anything.
                if (frm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
            }

            // 工作服务
            workService();
        }

        /// <summary>
        /// 获取并发数
        /// </summary>
        private int GetConcurrency()
        {
            // CPU核心数
            int cpuCount = Environment.ProcessorCount;
            // Half the logical processor count is also the highest fixed value accepted from the
            // configuration.
            int maxHalf = cpuCount / 2;
            // Example: 8 processors give maxHalf 4, then Max(2, 4) - 2 = 2 and Min(8, 2) = 2; 32
            // processors give 16 - 2 = 14, capped at 8; 4 processors give Max(2, 2) - 2 = 0.
            int defaultConcurrency = Math.Min(8, Math.Max(2, maxHalf) - 2);

            int concurrency;
            bool isok = int.TryParse(ConfigurationManager.AppSettings["固定并发数量"], out concurrency);
            if (!isok)
            {
                concurrency = defaultConcurrency;
            }

            // A configured value above half the processors falls back to the computed default;
            // with 8 processors, a setting of 6 becomes 2.
            if (concurrency > maxHalf)
            {
                concurrency = defaultConcurrency;
            }

            // Keeps the result at least 1, so a default of 0 or a zero or negative setting still
            // lets one conversion run.
            return Math.Max(1, concurrency);
        }

        /// <summary>
        /// async void, so all errors must be caught here; the catch block shows them in a message
        /// box. The finally block always gives the cursor back and enables the controls again.
        /// </summary>
        private async void workService()
        {
            SemaphoreSlim semaphore = null;
            try
            {
                // 禁用控件
                foreach (Control ctrl in this.Controls)
                {
                    // Only the form's direct children are changed here: the tool strip, the status
                    // strip and the main panel.
                    ctrl.Enabled = false;
                }

                // The progress bar item is enabled again on its own after its tool strip was
                // disabled.
                progressBar.Enabled = true;
                this.Cursor = Cursors.WaitCursor;

                // 读取配置文件
                var cfg = CFGLord.Get<ConfigInfo>(new ConfigInfo());

                // 图片格式
                var imageFormat = ImageFormat.Jpeg;
                // Anything other than "Png", "Bmp" or "Gif" leaves JPEG, but the file extension
                // passed to the converter is always "." + cfg.Format, as stored.
                if (cfg.Format == "Png")
                {
                    imageFormat = ImageFormat.Png;
                }
                if (cfg.Format == "Bmp")
                {
                    imageFormat = ImageFormat.Bmp;
                }
                if (cfg.Format == "Gif")
                {
                    imageFormat = ImageFormat.Gif;
                }

                // 进度条
                progressBar.Value = 0;
                progressBar.Minimum = 0;
                // One step per listed path, including files that turn out to be missing.
                progressBar.Maximum = _pdfList.Count;
                int completedCount = 0;
                // Reads completedCount when it runs on the UI thread, so it may show a count a
                // little ahead of the increment that queued it.
                Action refreshProgressAction = () =>
                {
                    progressBar.Value = completedCount;
                };

                // 并发控制
                int concurrency = GetConcurrency();
                // With the initial and maximum counts equal, at most concurrency tasks can be past
                // WaitAsync at the same time; the rest wait.
                semaphore = new SemaphoreSlim(concurrency, concurrency);

                // 处理文档列表
                List<Task> tasks = new List<Task>();
                foreach (var pdfPath in _pdfList)
                {
                    // Starts one task for each path at once; the semaphore, not the loop, limits
                    // how many convert at a time. Each lambda keeps its own pdfPath.
                    Task task = Task.Run(async () =>
                    {
                        await semaphore.WaitAsync(); // 获取并发信号量
                        try
                        {
                            // 处理
                            if (File.Exists(pdfPath))
                            {
                                // Missing files are skipped but still counted, so the bar can
                                // reach Maximum.
                                PdfConvert.Convert(pdfPath, cfg.DPI, cfg.Quality, imageFormat, "." + cfg.Format);
                            }

                            // 更新完成计数
                            Interlocked.Increment(ref completedCount);
                            // Invoke blocks this task until the UI thread has set the bar value.
                            this.Invoke(refreshProgressAction);
                        }
                        finally
                        {
                            // Released in finally, so a failed conversion still lets a waiting
                            // task start.
                            semaphore.Release();    // 释放并发信号量
                        }
                    });
                    tasks.Add(task);
                }

                // WhenAll finishes only after every task ends, so the semaphore is not disposed
                // while a task still holds it. If any task failed, awaiting it rethrows one of the
                // errors.
                await Task.WhenAll(tasks);  // 等待所有任务完成

                Common.ShowMessageBox(
                    this,
                    "转换成功",
                    "提示",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information
                );
            }
            catch (Exception ex)
            {
                // 异常信息
                string exMsg = ex is AggregateException aggregateEx ? aggregateEx.Flatten().InnerExceptions[0].Message : ex.Message;

                // Shows only the first message, so errors from other files are not reported.
                Common.ShowMessageBox(
                    this,
                    exMsg,
                    "提示",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );
            }
            finally
            {
                // 释放并发信号量资源
                semaphore?.Dispose();
                // Runs after success or failure, undoing the wait cursor and disabling from the
                // start of the run.
                this.Cursor = Cursors.Default;
                // 全部启用控件
                foreach (Control ctrl in this.Controls)
                {
                    ctrl.Enabled = true;
                }
            }
        }

        //5 添加PDF文档
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // The dialog filter shows .pdf files only, and several can be picked at once.
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Pdf文档(*.pdf)|*.pdf";
            dialog.Multiselect = true;  // 多选
            dialog.RestoreDirectory = true; // 保持当前目录
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // 创建PDF文档对象并添加到集合
            foreach (string fileName in dialog.FileNames)
            {
                // Duplicates of listed paths are dropped inside AddPdf.
                AddPdf(fileName);
            }

            // 更新LV显示的物理数据条数
            lvFiles.VirtualListSize = _pdfList.Count;
            // Both the Cancel path and this one leave the row count equal to _pdfList.Count.
            lvFiles.Invalidate();
        }

        /// <summary>
        /// 获取选中的PDF文档列表
        /// </summary>
        public List<string> GetSelectedPdfPaths()
        {
            // Each selected row index maps directly to the same position in _pdfList, because
            // virtual mode shows the list in order.
            List<string> pdfPaths = new List<string>();
            foreach (int index in lvFiles.SelectedIndices)
            {
                pdfPaths.Add(_pdfList[index]);
            }
            return pdfPaths;
        }

        /// <summary>
        /// 清空全部PDF文档
        /// </summary>
        private void ClearAll()
        {
            // Both collections are cleared together so that cleared files can be added again.
            _pdfList.Clear();
            _addedPathSet.Clear();

            // 更新LV显示的物理数据条数
            lvFiles.VirtualListSize = 0;    // 0 表示没有数据，控件会自动清空网格
            lvFiles.Invalidate();           // 强制刷新UI界面
        }

        /// <summary>
        /// 移除选中PDF文档
        /// </summary>
        private void RemoveItems()
        {
            // Reached from both the toolbar button and the context menu; the button is not
            // disabled when nothing is selected, so the warning is shown instead.
            if (lvFiles.SelectedIndices.Count == 0)
            {
                Common.ShowMessageBox(
                    this,
                    "请先选中要移除的文档！",
                    "提示",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning
                );
                return;
            }

            // 从后往前删，防止列表索引错乱
            var selectedIndices = lvFiles.SelectedIndices.Cast<int>().ToList();
            // Sorted high to low: with rows 1 and 3 selected, removing 3 first leaves row 1 in
            // place, while removing 1 first would move the old row 4 to index 3.
            selectedIndices.Sort((a, b) => b.CompareTo(a));

            foreach (int index in selectedIndices)
            {
                // The path is read before RemoveAt so the same entry can also leave _addedPathSet.
                var item = _pdfList[index];
                // 1. 从物理仓库中移除
                _pdfList.RemoveAt(index);

                // 2. 剔除缓存
                _addedPathSet.Remove(item);
            }

            // 更新LV显示的物理数据条数
            lvFiles.VirtualListSize = _pdfList.Count;
            // The row count shrinks before the redraw so no row asks for an index past the end of
            // _pdfList.
            lvFiles.Invalidate();           // 强制刷新UI界面
        }

        /// <summary>
        /// 资源释放
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the components container, which owns imageList and contextMenu.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls with layout suspended and resumes it at the end; the constructor and
        /// FrmLord_Load then change some of these settings.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FrmLord));
            this.toolStrip1 = new ToolStrip();
            this.btnAdd = new ToolStripButton();
            this.btnConvert = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.progressBar = new ToolStripProgressBar();
            this.btnClearAll = new ToolStripButton();
            this.btnRemoveItems = new ToolStripButton();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel5 = new ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new ToolStripStatusLabel();
            this.panelMain = new Panel();
            this.lvFiles = new ListView();
            this.imageList = new ImageList(this.components);
            this.contextMenu = new ContextMenuStrip(this.components);
            this.menuClearAll = new ToolStripMenuItem();
            this.menuSP = new ToolStripSeparator();
            this.menuRemoveItems = new ToolStripMenuItem();
            this.menuOpenFile = new ToolStripMenuItem();
            this.menuOpenPath = new ToolStripMenuItem();
            this.toolStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panelMain.SuspendLayout();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
                this.btnAdd,
                this.btnConvert,
                this.toolStripSeparator1,
                this.progressBar,
                this.btnClearAll,
                this.btnRemoveItems});
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(1132, 38);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnAdd
            // 
            this.btnAdd.Image = (Image)resources.GetObject("btnAdd.Image");
            this.btnAdd.ImageTransparentColor = Color.Magenta;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new Size(145, 33);
            this.btnAdd.Text = "添加PDF文档";
            this.btnAdd.Click += new EventHandler(this.btnAdd_Click);
            // 
            // btnConvert
            // 
            this.btnConvert.Image = (Image)resources.GetObject("btnConvert.Image");
            this.btnConvert.ImageTransparentColor = Color.Magenta;
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new Size(163, 33);
            this.btnConvert.Text = "开始PDF转图片";
            this.btnConvert.Click += new EventHandler(this.btnConvert_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new Size(6, 38);
            // 
            // progressBar
            // 
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(300, 33);
            // 
            // btnClearAll
            // 
            this.btnClearAll.Image = (Image)resources.GetObject("btnClearAll.Image");
            this.btnClearAll.ImageTransparentColor = Color.Magenta;
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new Size(110, 33);
            this.btnClearAll.Text = "清空全部";
            // 
            // btnRemoveItems
            // 
            this.btnRemoveItems.Image = (Image)resources.GetObject("btnRemoveItems.Image");
            this.btnRemoveItems.ImageTransparentColor = Color.Magenta;
            this.btnRemoveItems.Name = "btnRemoveItems";
            this.btnRemoveItems.Size = new Size(128, 33);
            this.btnRemoveItems.Text = "移除选中项";
            // 
            // statusStrip1
            // 
            this.statusStrip1.ImageScalingSize = new Size(24, 24);
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
                this.toolStripStatusLabel5,
                this.toolStripStatusLabel2,
                this.toolStripStatusLabel3,
                this.toolStripStatusLabel4});
            this.statusStrip1.Location = new Point(0, 673);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new Size(1132, 31);
            this.statusStrip1.TabIndex = 1;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel5
            // 
            this.toolStripStatusLabel5.Name = "toolStripStatusLabel5";
            this.toolStripStatusLabel5.Size = new Size(82, 24);
            this.toolStripStatusLabel5.Text = "联系客服";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new Size(144, 24);
            this.toolStripStatusLabel2.Text = "QQ 100000001";
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new Size(159, 24);
            this.toolStripStatusLabel3.Text = "微信 support_demo";
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new Size(234, 24);
            this.toolStripStatusLabel4.Text = "邮箱 support@mail.example";
            // 
            // panelMain
            // 
            this.panelMain.Controls.Add(this.lvFiles);
            this.panelMain.Dock = DockStyle.Fill;
            this.panelMain.Location = new Point(0, 38);
            this.panelMain.Name = "panelMain";
            this.panelMain.Padding = new Padding(10, 5, 10, 10);
            this.panelMain.Size = new Size(1132, 635);
            this.panelMain.TabIndex = 2;
            // 
            // lvFiles
            // 
            this.lvFiles.Dock = DockStyle.Fill;
            this.lvFiles.HideSelection = false;
            this.lvFiles.Location = new Point(10, 5);
            this.lvFiles.Name = "lvFiles";
            this.lvFiles.Size = new Size(1112, 620);
            this.lvFiles.TabIndex = 6;
            this.lvFiles.UseCompatibleStateImageBehavior = false;
            // 
            // imageList
            // 
            this.imageList.ImageStream = (ImageListStreamer)resources.GetObject("imageList.ImageStream");
            this.imageList.TransparentColor = Color.Transparent;
            this.imageList.Images.SetKeyName(0, "PDFtubiao.png");
            // 
            // contextMenu
            // 
            this.contextMenu.ImageScalingSize = new Size(24, 24);
            this.contextMenu.Items.AddRange(new ToolStripItem[] {
                this.menuOpenFile,
                this.menuOpenPath,
                this.menuSP,
                this.menuRemoveItems,
                this.menuClearAll});
            this.contextMenu.Name = "contextMenu";
            this.contextMenu.Size = new Size(171, 130);
            // 
            // menuClearAll
            // 
            this.menuClearAll.Name = "menuClearAll";
            this.menuClearAll.Size = new Size(170, 30);
            this.menuClearAll.Text = "清空全部";
            // 
            // menuSP
            // 
            this.menuSP.Name = "menuSP";
            this.menuSP.Size = new Size(167, 6);
            // 
            // menuRemoveItems
            // 
            this.menuRemoveItems.Name = "menuRemoveItems";
            this.menuRemoveItems.Size = new Size(170, 30);
            this.menuRemoveItems.Text = "移除选中项";
            // 
            // menuOpenFile
            // 
            this.menuOpenFile.Name = "menuOpenFile";
            this.menuOpenFile.Size = new Size(170, 30);
            this.menuOpenFile.Text = "打开";
            // 
            // menuOpenPath
            // 
            this.menuOpenPath.Name = "menuOpenPath";
            this.menuOpenPath.Size = new Size(170, 30);
            this.menuOpenPath.Text = "打开路径";
            // 
            // FrmLord
            // 
            this.AutoScaleDimensions = new SizeF(144F, 144F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(1132, 704);
            this.Controls.Add(this.panelMain);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.toolStrip1);
            this.Font = new Font("微软雅黑", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.Margin = new Padding(3, 4, 3, 4);
            this.Name = "FrmLord";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "PDF转图片 JEPG JPG PNG GIF BMP v2.0";
            this.Load += new EventHandler(this.FrmLord_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panelMain.ResumeLayout(false);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
