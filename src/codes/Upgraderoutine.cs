/*
 * Handles the network side of a WinForms form: it checks a web server for a newer build of the
 * running executable and swaps it in, fetches an ad image and sound set files, and makes sure
 * Windows Firewall has allow rules for the executable. Downloads run asynchronously on WebClient,
 * and the progress and completion handlers marshal onto the form's UI thread with Invoke to update
 * its progress bar, labels and picture box. An update first moves the current executable aside as
 * a _b backup. Its completion handler then either puts that backup back after a failed download or
 * starts the downloaded file. The firewall check runs before the ad request and may restart the
 * program elevated.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Threading.Tasks;
using System.Data;
using boostmic7.codes;
using System.Security.Principal;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;

using boostmic7;

namespace boostmic7.codes
{
    /// <summary>
    /// Holds one form reference. The fields below carry state from the start of a download to its
    /// completion handler, so only one download's file path and arguments are remembered at a time.
    /// </summary>
    class Upgraderoutine
    {
        /// <summary>
        /// The form whose controls are updated here and whose errorlog receives most of the
        /// exceptions caught in this class.
        /// </summary>
        Form1 forminstance = null;

        /// <summary>
        /// Cleared while a progress update is being posted. A progress event that arrives meanwhile
        /// is skipped rather than queued.
        /// </summary>
        bool progressdrawbool = true;
        /// <summary>
        /// Set true when progress is reported and false by the completion handlers. It is public so
        /// the form can tell whether a download is under way.
        /// </summary>
        public bool isdown = false;

        /// <summary>
        /// Full path of the running executable, refreshed by Versioncheck, adcheck and soundsetlist
        /// before they use it.
        /// </summary>
        public string currentFilePath = "null";

        /// <summary>
        /// File name of the executable being downloaded, set by Fileupdate and fileupdate and read
        /// by the completion handlers to restore or launch it.
        /// </summary>
        string prfilepath = "null";
        /// <summary>
        /// Argument string passed to the downloaded program when it is started. An empty or
        /// whitespace value starts it with no arguments.
        /// </summary>
        string prlocation = "null";
        /// <summary>
        /// Ad image file name chosen in adcheck. WebClient_ADCompleted looks for this name under
        /// the ad folder.
        /// </summary>
        string adfilename = "null";
        /// <summary>
        /// Overwritten by the link that adcheck builds from the chosen ad file name.
        /// </summary>
        public string adlink = "www.jaltafen.com";
        /// <summary>
        /// Only shown in adwebload's error message.
        /// </summary>
        int adtrycnt = 0;

        public Upgraderoutine(Form1 form1)
        {
            this.forminstance = form1;
        }


        /// <summary>
        /// Shared by every WebClient in this class. It mirrors the bytes received onto the form's
        /// bar and label.
        /// </summary>
        private void WebClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            // 다운로드 진행 상태를 업데이트
            try
            {
                if (!progressdrawbool)
                {

                }
                else
                {
                    progressdrawbool = false;
                    if (forminstance.downloadprogressBar != null)
                    {
                        // Invoke blocks until the UI thread has applied the values, so
                        // progressdrawbool is reset only after the update has finished.
                        forminstance.Invoke((Action)(() =>
                        {
                            forminstance.downloadprogressBar.Visible = true;
                            // TotalBytesToReceive is -1 when the length is unknown. Taking the
                            // larger value keeps Maximum at least Value, so setting Value does not
                            // throw. For example, total -1 and received 5000 give Maximum 5000 and
                            // Value 5000.
                            forminstance.downloadprogressBar.Maximum = (int)Math.Max(e.TotalBytesToReceive, e.BytesReceived); // 길이를 모르면 -1
                            forminstance.downloadprogressBar.Value = (int)e.BytesReceived;
                            // Uses integer division by 1000, so 5000 bytes shows 5kbyte and an
                            // unknown total of -1 shows 0kbyte.
                            forminstance.progresslabel.Text = ((int)(e.BytesReceived) / 1000).ToString() + "kbyte /" + ((int)(e.TotalBytesToReceive) / 1000).ToString() + "kbyte";
                        }));
                    }

                    isdown = true;
                    progressdrawbool = true;


                }

            }
            catch (Exception ex)
            {
                forminstance.errorlog("progress kind error : " + ex.ToString());
            }

        }

        /// <summary>
        /// Completion handler used by Fileupdate. It shows any error in a message box, hides the
        /// bar, sets the label, then restores the backup or starts the new file, and leaves the
        /// form open.
        /// </summary>
        private void WebClient_DownloadStringCompleted(object sender, AsyncCompletedEventArgs e)
        {




            // 다운로드 완료 시 호출되는 코드
            try
            {
                if (e.Error != null)
                {
                    // 오류가 발생한 경우
                    MessageBox.Show("다운로드 완료 (오류 발생): " + e.Error.Message);
                }
                else if (e.Cancelled)
                {
                    // 다운로드가 취소된 경우
                }
                else
                {
                    // 다운로드 성공적으로 완료
                }
                if (forminstance.downloadprogressBar != null)
                {
                    forminstance.Invoke((Action)(() =>
                    {
                        forminstance.downloadprogressBar.Visible = false;
                        forminstance.progresslabel.Text = "ok.";
                    }));
                }




                // backuprestored runs first. The downloaded file is started only when no restore
                // happened and that file exists.
                if (!backuprestored(e) && File.Exists(prfilepath))
                {
                    if (prlocation.Trim() == "")
                    {
                        Process.Start(prfilepath);
                    }
                    else
                    {
                        // prlocation becomes the command-line arguments. Clearing it means a later
                        // launch through this field starts without arguments unless the field is
                        // set again.
                        Process.Start(prfilepath, prlocation);
                        prlocation = "";
                    }

                }



                isdown = false;

            }
            catch (Exception ex)
            {
                forminstance.errorlog("download complete kind error : " + ex.ToString());
            }







        }

        // 받지 못했으면 남겨 둔 원래 파일을 되돌림
        private bool backuprestored(AsyncCompletedEventArgs e)
        {
            // Builds the same backup name the update methods use, so app.exe becomes app_b.exe.
            // Returns true only after a failed or cancelled download with a backup present; in
            // that case the partial file is deleted and the backup is moved back to the original
            // name. A successful download leaves the backup where it is.
            string backup = prfilepath.Replace(".exe", "_b.exe");
            if ((e.Error == null && !e.Cancelled) || !File.Exists(backup))
            {
                return false;
            }
            File.Delete(prfilepath);
            File.Move(backup, prfilepath);
            return true;
        }

        /// <summary>
        /// Completion handler for ad and sound set downloads. It hides the bar and label and, if
        /// the file named by adfilename exists in the ad folder, shows it in the picture box.
        /// </summary>
        private async void WebClient_ADCompleted(object sender, AsyncCompletedEventArgs e)
        {




            // 다운로드 완료 시 호출되는 코드
            try
            {
                if (e.Error != null)
                {
                    // 오류가 발생한 경우
                    MessageBox.Show("다운로드 완료 (오류 발생): " + e.Error.Message);
                }
                else if (e.Cancelled)
                {
                    // 다운로드가 취소된 경우
                }
                else
                {
                    // 다운로드 성공적으로 완료
                }
                if (forminstance.downloadprogressBar != null)
                {
                    forminstance.Invoke((Action)(() =>
                    {
                        forminstance.downloadprogressBar.Visible = false;
                        forminstance.progresslabel.Visible = false;


                    }));
                }
                // The relative path resolves against the current working directory.
                if (File.Exists("ad/" + adfilename))
                {
                    try
                    {
                        forminstance.Invoke((Action)(() =>
                        {
                            forminstance.adpictureBox1.Image = new Bitmap("ad/" + adfilename);
                            forminstance.adpictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
                        }));
                    }
                    catch (Exception ex)
                    {
                        forminstance.errorlog("adfilename : " + ex.ToString());
                    }

                }
                isdown = false;

            }
            catch (Exception ex)
            {
                forminstance.errorlog("download complete kind error : " + ex.ToString());
            }







        }
        /// <summary>
        /// Entry point for the ad. The ad is requested only when AllowPortInFirewall returns true,
        /// so declining elevation means no ad is loaded.
        /// </summary>
        public async void adwebload()
        {
            try
            {
                if (!AllowPortInFirewall())
                {

                }
                else
                {
                    await adcheck("jaltafen");

                }
            }
            catch (Exception exadwebload)
            {
                forminstance.errorlog($"ad system error cnt:{adtrycnt}/5 : {exadwebload.ToString()}");
            }
        }

        /// <summary>
        /// Update with a caller-chosen server folder. It backs up the current file, starts the
        /// download and returns before the download finishes; WebClient_DownloadStringCompleted
        /// finishes the work.
        /// </summary>
        public async Task Fileupdate(string server, string progname, string location, string recvpath)
        {
            using (WebClient webClient = new WebClient())
            {
                try
                {
                    string filename = progname + ".exe";
                    // GetFileName drops any folder in progname, so the backup lands in the working
                    // directory. An old backup is deleted first because File.Move throws when the
                    // target already exists.
                    string backupname = System.IO.Path.GetFileName(filename.Replace(".exe", "_b" + ".exe"));
                    if (File.Exists(backupname)) { File.Delete(backupname); }
                    // Moving rather than copying frees the name for the download and keeps the old
                    // file for backuprestored.
                    if (File.Exists(filename)) { File.Move(filename, backupname); }

                    // The URL is built from the server name with .com appended, then recvpath,
                    // then the executable's file name.
                    string url = $"http://{server}.com/{recvpath}/{filename}";

                    webClient.DownloadProgressChanged += WebClient_DownloadProgressChanged;
                    webClient.DownloadFileCompleted += WebClient_DownloadStringCompleted;
                    webClient.DownloadFileAsync(new Uri(url), filename);
                    // The completion handler reads these fields. The next update call overwrites
                    // them.
                    prlocation = location;
                    prfilepath = filename;


                }
                catch (Exception ext)
                {
                    forminstance.errorlog("soundset down error : " + ext.ToString());
                }
            }

            return;
        }
        /// <summary>
        /// Asks the server which ad suits this program and picture box size, picks one entry at
        /// random and derives adlink from its file name. The image is fetched only when the
        /// server's number for it is larger than the local file's date.
        /// </summary>
        public async Task adcheck(string server)
        {
            try
            {
                Process currentProcess = Process.GetCurrentProcess();

                currentFilePath = currentProcess.MainModule.FileName;
                FileInfo fi = new FileInfo(currentFilePath);
                // Program name without its extension, so app.exe gives app.
                string prgmname = fi.Name.Replace(fi.Extension, "");

                int adwidth = forminstance.adpictureBox1.Width;
                int adheight = forminstance.adpictureBox1.Height;
                string requestURL = $"/image/AD/adforprogram.php?prog={prgmname}&adwidth={adwidth}&adheight={adheight}";

                string url = "http://" + server + ".com" + requestURL;


                using (HttpClient client = new HttpClient())
                {
                    // The response is a list of entries joined by &. Each entry is a file name, a
                    // comma, then a number compared against a yyyyMMdd date.
                    string adinfotext = await client.GetStringAsync(url);
                    string[] adinfo = adinfotext.Split('&');

                    Random random = new Random();
                    // Next(n) returns 0 to n-1, so with three segments only the first two can be
                    // chosen; with a single segment, Next(0) returns 0.
                    int adindex = random.Next(adinfo.Length - 1);
                    adfilename = adinfo[adindex].Split(',')[0];


                    // adlink is the second underscore-separated part up to its first dot with
                    // dashes turned into dots, followed by the whole third part. For example,
                    // a_b-c.x_d gives b.c plus d, which is b.cd. A name with fewer than three
                    // parts throws, and the outer catch logs it.
                    adlink = adfilename.Split('_')[1].Split('.')[0].Replace("-",".");
                    adlink = adlink + adfilename.Split('_')[2];
                    forminstance.errorlog("adlink : " + adlink + " ");


                    // With no local file the date stays 0, so any positive server number triggers
                    // a download.
                    string localdate = "0";
                    if (File.Exists(adfilename))
                    {
                        fi = new FileInfo(adfilename);
                        localdate = fi.LastWriteTime.ToString("yyyyMMdd");
                    }


                    string adimageURL = "/image/AD/image/" + adfilename;
                    url = "http://" + server + ".com" + adimageURL;



                    // Both sides are parsed as int, and a yyyyMMdd value fits in one. Because the
                    // width is fixed, numeric order matches date order. Non-numeric text throws
                    // FormatException, which the outer catch logs.
                    if (int.Parse(localdate) < int.Parse(adinfo[adindex].Split(',')[1]))
                    {
                        try
                        {
                            // The image is read into memory and shown on screen; this method
                            // writes no file.
                            using (Stream stream = await client.GetStreamAsync(url))
                            using (var memoryStream = new MemoryStream())
                            {
                                await stream.CopyToAsync(memoryStream);

                                // 이미지 로드
                                memoryStream.Position = 0; // 메모리 스트림 위치 초기화
                                // The position is reset because CopyToAsync leaves it at the end.
                                // Invoke runs synchronously, so the clone is taken before the
                                // using block disposes receivedImage, and the picture box keeps
                                // the clone.
                                using (Image receivedImage = Image.FromStream(memoryStream))
                                forminstance.Invoke((Action)(() =>
                                {
                                    forminstance.adpictureBox1.Image = (Bitmap)receivedImage.Clone();
                                    forminstance.adpictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
                                    if (forminstance.downloadprogressBar != null)
                                    {
                                        forminstance.downloadprogressBar.Visible = false;
                                        forminstance.progressBarlabel.Visible = false;
                                    }
                                }));
                            }
                        }
                        catch (HttpRequestException ex)
                        {
                            // Image download errors go to the console, not to errorlog.
                            Console.WriteLine("HTTP 요청 중 오류 발생: " + ex.Message);
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine("다운로드 중 예기치 않은 오류 발생: " + ex.Message);
                        }


                    }
                    return;

                }










            }
            catch (Exception exadcheck)
            {
                forminstance.errorlog("add check error : " + exadcheck.ToString());
            }
        }


        /// <summary>
        /// Compares the running executable's last-write time with a stamp from the server and runs
        /// fileupdate when the server's stamp is larger. The progname argument is replaced by the
        /// executable's own name.
        /// </summary>
        public async void Versioncheck(string server, string progname, string location, string serverfolder = "")
        {

            try
            {
                // 현재 실행 중인 프로세스 정보를 가져옴
                Process currentProcess = Process.GetCurrentProcess();

                // 현재 실행 중인 프로그램의 전체 경로
                currentFilePath = currentProcess.MainModule.FileName;

                progname = System.IO.Path.GetFileName(currentFilePath).Replace(".exe", "");
                FileInfo fi = new FileInfo(currentFilePath);
                // The fixed-width yyyyMMddHHmmss format means numeric order matches time order
                // once parsed as Int64.
                string currentTime = fi.LastWriteTime.ToString("yyyyMMddHHmmss");
                string realip = "";
                // The text box must be read on the UI thread. Invoke waits, so realip is filled in
                // before the URL is built.
                this.forminstance.Invoke((Action)(() =>
                {
                    realip = forminstance.realipaddrtxt.Text;
                }));

                string requestURL = "/upgrader.php?program=" + progname + "&directory=boostmic7&upgraderversion=2&realip=" + realip; // PHP 파일 경로
                string url = "http://" + server + ".com" + requestURL;

                using (HttpClient client = new HttpClient())
                {
                    // 서버 버전을 가져옴
                    var serverDate = await client.GetStringAsync(url);
                    // The server answers with Base64 of UTF-8 text. Invalid Base64 throws
                    // FormatException, a non-numeric result throws in Int64.Parse, and the catch
                    // logs both.
                    byte[] tempbyte = Convert.FromBase64String(serverDate);
                    string serverversion = System.Text.Encoding.UTF8.GetString(tempbyte);

                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("");
                    sb.AppendLine("currentTime : " + currentTime);
                    sb.AppendLine($"serverDate : {serverversion}");
                    sb.AppendLine($"System.DateTime.Now : {System.DateTime.Now}");
                    forminstance.errorlog(sb.ToString());

                    // 서버 버전이 로컬 버전보다 최신인 경우
                    if (Int64.Parse(currentTime) < Int64.Parse(serverversion))
                    {
                        forminstance.errorlog("서버파일이 최신입니다.");


                        // Awaiting this only waits for the download to start.
                        // WebClient_DownloadFileCompleted handles the outcome.
                        await fileupdate(server, progname, location);

                    }


                }
            }
            catch (Exception extex)
            {
                forminstance.errorlog("server version check error : " + extex);
            }



        }

        /// <summary>
        /// Uses the same backup-and-download steps as Fileupdate, but from a fixed data folder and
        /// with WebClient_DownloadFileCompleted, which can close the form. The paths are stored
        /// here before the download starts.
        /// </summary>
        public async Task fileupdate(string server, string progname, string location)
        {
            using (WebClient webClient = new WebClient())
            {
                try
                {
                    string filename = progname + ".exe";
                    string backupname = System.IO.Path.GetFileName(filename.Replace(".exe", "_b" + ".exe"));
                    if (File.Exists(backupname)) { File.Delete(backupname); }
                    if (File.Exists(filename)) { File.Move(filename, backupname); }
                    prlocation = location;
                    prfilepath = filename;

                    string url = "http://" + server + ".com/data/boostmic7/" + filename;

                    webClient.DownloadProgressChanged += WebClient_DownloadProgressChanged;
                    webClient.DownloadFileCompleted += WebClient_DownloadFileCompleted;
                    webClient.DownloadFileAsync(new Uri(url), filename);




                }
                catch (Exception ext)
                {
                    forminstance.errorlog("soundset down error : " + ext.ToString());
                }
            }

            return;
        }

        /// <summary>
        /// After an update with no prlocation, this starts the new executable, waits two seconds
        /// and closes the form. With prlocation set, it starts the program with those arguments and
        /// keeps running.
        /// </summary>
        private async void WebClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // 다운로드 완료 시 호출되는 코드
            try
            {
                if (e.Error != null)
                {
                    // 오류가 발생한 경우
                    MessageBox.Show("다운로드 완료 (오류 발생): " + e.Error.Message);
                }
                else if (e.Cancelled)
                {
                    // 다운로드가 취소된 경우
                }
                else
                {
                    // 다운로드 성공적으로 완료
                }
                if (forminstance.downloadprogressBar != null)
                {
                    forminstance.Invoke((Action)(() =>
                    {
                        forminstance.downloadprogressBar.Visible = false;
                        forminstance.progressBarlabel.Visible = false;
                    }));
                }




                if (!backuprestored(e) && File.Exists(prfilepath))
                {
                    if (prlocation.Trim() == "")
                    {
                        Process.Start(prfilepath);
                        // Gives the started program two seconds before this form closes.
                        await Task.Delay(2000);
                        forminstance.Close();
                    }
                    else
                    {
                        Process.Start(prfilepath, prlocation);
                        prlocation = "";

                    }

                }



                isdown = false;

            }
            catch (Exception ex)
            {
                forminstance.errorlog("download complete kind error : " + ex.ToString());
            }






        }

        /// <summary>
        /// Fetches the sound set list as a string synchronously, blocking the caller until the
        /// server answers. Returns the response, or the literal text null when the request throws.
        /// </summary>
        public string soundsetlist(string server)
        {
            using (WebClient client = new WebClient())
            {
                string result = "null";
                try
                {

                    client.DownloadProgressChanged += WebClient_DownloadProgressChanged;
                    client.DownloadFileCompleted += WebClient_ADCompleted;

                    // 현재 실행 중인 프로세스 정보를 가져옴
                    Process currentProcess = Process.GetCurrentProcess();

                    // 현재 실행 중인 프로그램의 전체 경로
                    currentFilePath = currentProcess.MainModule.FileName;
                    FileInfo fi = new FileInfo(currentFilePath);
                    string prgmname = fi.Name.Replace(fi.Extension, "");

                    int adwidth = forminstance.adpictureBox1.Width;
                    int adheight = forminstance.adpictureBox1.Height;
                    string requestURL = $"/soundsetlist.php";

                    string url = "http://" + server + ".com" + requestURL;

                    result = client.DownloadString(url);
                    return result;

                }
                catch (Exception ex)
                {

                    forminstance.errorlog("adcheck error : " + ex.ToString());
                }

                client.Dispose();


                return result;





            }

        }
        /// <summary>
        /// Downloads one sound set file into the ad folder when the given version is larger than
        /// the local file's creation date. WebClient_ADCompleted handles completion.
        /// </summary>
        public void downloadsoundset(string server, string path, string version)
        {


            using (WebClient client = new WebClient())
            {
                try
                {



                    client.DownloadProgressChanged += WebClient_DownloadProgressChanged;
                    client.DownloadFileCompleted += WebClient_ADCompleted;

                    string filename = System.IO.Path.GetFileName(path);
                    string localdate = "0";
                    // With no local file the date stays 0, so any positive version triggers a
                    // download.
                    if (File.Exists(filename))
                    {
                        FileInfo fi = new FileInfo(filename);
                        localdate = fi.CreationTime.ToString("yyyyMMdd");
                    }


                    string soundsetURL = "http://" + server + ".com/data/instruments/soundsample/" + filename;
                    // version must parse as an int. It is compared against a yyyyMMdd date, so
                    // numeric order matches date order.
                    if (int.Parse(localdate) < int.Parse(version))
                    {
                        client.DownloadFileAsync(new Uri(soundsetURL), "ad/" + filename);



                    }


                }
                catch (Exception exu)
                {

                    forminstance.errorlog("Upgrade_routine_error : " + exu.ToString());
                }
                client.Dispose();
            }

        }



        public void abortdownload()
        {
        }
        /// <summary>
        /// Returns false when netsh cannot be run or the process is not elevated, in which case it
        /// may restart the program elevated. Otherwise it returns true, either because the rule was
        /// found or because basicfirewallopen has run as administrator.
        /// </summary>
        bool AllowPortInFirewall()
        {
            // 실행 경로에서 실행 파일명 얻어오기
            string prgname = System.IO.Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
            string output = "null";
            try
            {

                ProcessStartInfo startInfo = new ProcessStartInfo();

                startInfo.FileName = "netsh";
                startInfo.Arguments = "advfirewall firewall show rule name=\"Allow " + prgname + " Outbound\"";
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardError = true;
                startInfo.UseShellExecute = false;
                startInfo.CreateNoWindow = true;

                Process process = new Process();
                process.StartInfo = startInfo;
                process.Start();
                // Standard output is read to the end before WaitForExit, so the child is not left
                // blocked on a full output pipe.
                output = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                process.WaitForExit();

                process.Dispose();

            }
            catch (Exception exep)
            {
                forminstance.errorlog("오류 발생: " + exep.Message);
                return false;
            }

            // 출력 결과 확인
            if (!output.Contains(prgname))
            {
                // The rule counts as present when the netsh output contains the executable's name.
                try
                {// 관리자 권한 확인
                    if (!IsAdministrator())
                    {

                        // 관리자 권한 요청
                        if (MessageBox.Show(prgname + " 프로그램이 초기 설정을 위해서 \r\n관리자 권한으로 한번 재실행 해야합니다 \r\n관리자 권한으로 재실행 동의하시겠습니까? \r\nprogram need admin permision for first setting...\r\nwould you like to agree with admin restart once ? \r\n\r\n", "please agree first setting", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                        {                    // 프로그램 재실행
                            RestartAsAdministrator();
                        }
                        // Returns false whether or not the user agreed. On Yes,
                        // RestartAsAdministrator has already called Application.Exit.
                        return false;



                    }
                    else
                    {
                        basicfirewallopen();
                    }
                }
                catch (Exception exep)
                {
                    forminstance.errorlog("오류 발생: " + exep.Message);
                }
            }

            return true;


        }
        /// <summary>
        /// Runs with the current process rights and is reached only after IsAdministrator is true.
        /// It writes four netsh commands to a hidden cmd.exe: delete both named rules, then add
        /// inbound and outbound allow rules for the executable's full path. Deleting first keeps a
        /// single rule under each name.
        /// </summary>
        private void basicfirewallopen()
        {
            try
            {
                string exePath = Process.GetCurrentProcess().MainModule.FileName;
                string filename = System.IO.Path.GetFileName(exePath);
                ProcessStartInfo processStartInfo = new ProcessStartInfo();

                processStartInfo.FileName = "cmd.exe";
                processStartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                processStartInfo.Verb = "runas";
                processStartInfo.CreateNoWindow = true;
                processStartInfo.UseShellExecute = false;
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.RedirectStandardInput = true;
                processStartInfo.RedirectStandardError = true;


                Process process = new Process();
                process.EnableRaisingEvents = false;
                process.StartInfo = processStartInfo;
                process.Start();
                string command;
                command = "netsh advfirewall firewall delete rule name=\"Allow " + filename + " Outbound\"";

                process.StandardInput.WriteLine(command);
                command = "netsh advfirewall firewall delete rule name=\"Allow " + filename + " Inbound\"";
                process.StandardInput.WriteLine(command);
                // 방화벽 규칙 추가
                command = $"netsh advfirewall firewall add rule name=\"Allow {filename} Outbound\" dir=out action=allow program=\"{exePath}\"";
                process.StandardInput.WriteLine(command);

                command = $"netsh advfirewall firewall add rule name=\"Allow {filename} Inbound\" dir=in action=allow program=\"{exePath}\"";
                process.StandardInput.WriteLine(command);
                // 입력 스트림 닫기
                process.StandardInput.Close();

                // Standard input was closed just above, which lets cmd.exe exit so ReadToEnd and
                // WaitForExit can return.
                string result = process.StandardOutput.ReadToEnd();
                string error = process.StandardError.ReadToEnd();
                // 프로세스가 종료될 때까지 대기
                process.WaitForExit();
                process.Close();

                // 결과 출력
                forminstance.errorlog(result);


            }
            catch (Exception ex)
            {
                forminstance.errorlog("오류 발생: " + ex.Message);
            }
        }
        /// <summary>
        /// Sends a longer netsh script through a hidden cmd.exe: it recreates the inbound and
        /// outbound rules, deletes a fixed list of HTTP URL reservations, then reserves the given
        /// port on all hosts for Everyone. Returns true unless an exception is thrown; failures of
        /// single commands show up only in the logged output.
        /// </summary>
        bool RequestAdminAccess(string filename, string exePath, int port)
        {
            try
            {
                ProcessStartInfo outboundInfo = new ProcessStartInfo();
                outboundInfo.FileName = "netsh";
                outboundInfo.Arguments = "advfirewall firewall delete rule name=\"Allow " + filename + " Outbound\"";
                outboundInfo.UseShellExecute = true;
                outboundInfo.CreateNoWindow = true;

                ProcessStartInfo inboundInfo = new ProcessStartInfo();
                inboundInfo.FileName = "netsh";
                inboundInfo.Arguments = "advfirewall firewall delete rule name=\"Allow " + filename + " Inbound\"";
                inboundInfo.UseShellExecute = true;
                inboundInfo.CreateNoWindow = true;

                ProcessStartInfo inboundInfo2 = new ProcessStartInfo();
                inboundInfo2.FileName = "netsh";
                inboundInfo2.Arguments = $"advfirewall firewall add rule name=\"Allow {filename} Inbound\" dir=in action=allow program=\"{exePath}\"";
                inboundInfo2.Verb = "runas";
                inboundInfo2.UseShellExecute = true;
                inboundInfo2.CreateNoWindow = true;



                ProcessStartInfo outboundInfo2 = new ProcessStartInfo();
                outboundInfo2.FileName = "netsh";
                outboundInfo2.Arguments = $"advfirewall firewall add rule name=\"Allow {filename} Outbound\" dir=out action=allow program=\"{exePath}\"";
                outboundInfo2.Verb = "runas";
                outboundInfo2.UseShellExecute = true;
                outboundInfo2.CreateNoWindow = true;

                ProcessStartInfo startInfo = new ProcessStartInfo();

                startInfo.FileName = "cmd.exe";
                startInfo.WindowStyle = ProcessWindowStyle.Hidden;
                startInfo.Verb = "runas";
                startInfo.CreateNoWindow = true;
                startInfo.UseShellExecute = false;
                startInfo.RedirectStandardOutput = true;
                startInfo.RedirectStandardInput = true;
                startInfo.RedirectStandardError = true;
                string command;

                Process result = new Process();
                result.EnableRaisingEvents = false;
                result.StartInfo = startInfo;
                result.Start();
                command = "netsh advfirewall firewall delete rule name=\"Allow " + filename + " Outbound\"";
                result.StandardInput.WriteLine(command);
                command = "netsh advfirewall firewall delete rule name=\"Allow " + filename + " Inbound\"";
                result.StandardInput.WriteLine(command);
                // 방화벽 규칙 추가
                command = $"netsh advfirewall firewall add rule name=\"Allow {filename} Outbound\" dir=out action=allow program=\"{exePath}\"";
                result.StandardInput.WriteLine(command);

                command = $"netsh advfirewall firewall add rule name=\"Allow {filename} Inbound\" dir=in action=allow program=\"{exePath}\"";
                result.StandardInput.WriteLine(command);

                command = $"netsh http delete urlacl url = http://+:8888/";

                result.StandardInput.WriteLine(command);
                command = "netsh http delete urlacl url = http://+:80/Temporary_Listen_Addresses/";

                result.StandardInput.WriteLine(command);

                command = "netsh http delete urlacl url = http://*:5357/";
                result.StandardInput.WriteLine(command);

                command = "netsh http delete urlacl url = http://*:5358/";
                result.StandardInput.WriteLine(command);

                command = "netsh http delete urlacl url = http://*:2869/";
                result.StandardInput.WriteLine(command);

                command = "netsh http delete urlacl url = https://+:5986/wsman/";
                result.StandardInput.WriteLine(command);

                command = "netsh http delete urlacl url = http://+:47001/wsman/";
                result.StandardInput.WriteLine(command);

                command = "netsh http delete urlacl url = http://+:5985/wsman/";
                result.StandardInput.WriteLine(command);

                command = "netsh http delete urlacl url = https://+:443/sra_{BA195980-CD49-458b-9E23-C84EE0ADCD75}/";
                result.StandardInput.WriteLine(command);

                command = "netsh http delete urlacl url = http://+:10246/MDEServer/";
                result.StandardInput.WriteLine(command);

                command = "netsh http delete urlacl url = http://+:10247/apps/";
                result.StandardInput.WriteLine(command);

                command = "netsh http delete urlacl url = http://+:15099/";
                result.StandardInput.WriteLine(command);

                command = "netsh http delete urlacl url = https://+:3392/rdp/";
                result.StandardInput.WriteLine(command);

                command = "netsh http delete urlacl url = http://+:3387/rdp/";
                result.StandardInput.WriteLine(command);

                command = "netsh http delete urlacl url = https://+:10245/WMPNSSv4/";
                result.StandardInput.WriteLine(command);

                command = "netsh http delete urlacl url = http://+:10243/WMPNSSv4/";
                result.StandardInput.WriteLine(command);

                command = "netsh http delete urlacl url = https://*:5358/";
                result.StandardInput.WriteLine(command);

                command = "netsh http delete urlacl url = http://+:80/";
                result.StandardInput.WriteLine(command);

                command = "netsh http add urlacl url=http://+:" + port.ToString() + "/ user=Everyone";

                result.StandardInput.WriteLine(command);

                result.StandardInput.Close();


                string result1 = result.StandardOutput.ReadToEnd();
                string error = result.StandardError.ReadToEnd();

                // 프로세스가 종료될 때까지 대기
                result.WaitForExit();
                result.Close();

                // 결과 출력
                forminstance.errorlog(result1);

                return true;
            }
            catch (Exception ex)
            {
                forminstance.errorlog("오류 발생: " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Checks the current token. A non-elevated process under UAC returns false even for an
        /// administrator account.
        /// </summary>
        private static bool IsAdministrator()
        {
            // WindowsIdentity를 통해 관리자 권한 여부 확인
            return new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        }

        /// <summary>
        /// Starts a new copy of this executable through the shell with the runas verb, which brings
        /// up the UAC prompt. UseShellExecute must be true for the verb to take effect. The current
        /// instance exits whether or not the new one starts.
        /// </summary>
        private static void RestartAsAdministrator()
        {
            // 관리자 권한으로 다시 시작
            System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo();
            processStartInfo.UseShellExecute = true;


            processStartInfo.WorkingDirectory = Environment.CurrentDirectory;

            processStartInfo.FileName = Application.ExecutablePath;
            processStartInfo.Verb = "runas"; // 관리자 권한으로 실행하기 위해 "runas" 설정

            Screen prgmonitor = Screen.FromHandle(Process.GetCurrentProcess().MainWindowHandle);
            Point topleft = new System.Drawing.Point(prgmonitor.WorkingArea.Left, prgmonitor.WorkingArea.Top);

            try
            {
                // A Win32Exception here, raised when the prompt is declined, is ignored.
                System.Diagnostics.Process.Start(processStartInfo);


            }
            catch (Win32Exception ex)
            {
                // 관리자 권한 획득에 실패한 경우 또는 사용자가 거부한 경우


            }

            // 현재 인스턴스 종료

            Application.Exit();
        }

    }


}
