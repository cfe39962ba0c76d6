/*
 * Captures mono microphone audio with NAudio, raises its volume, shifts its pitch and can run it
 * through a ten-band peaking equalizer before playing it on a chosen output device. Recorded bytes
 * go from OnDataAvailable into a BufferedWaveProvider, which WaveOutEvent pulls through a sample
 * provider, a VolumeSampleProvider, an SmbPitchShiftingSampleProvider and, when filtering is used,
 * a SampleProviderWithFilter. Mouse handlers on two progress bars turn click positions into volume
 * and pitch values, and scroll bars added at run time rewrite the filter gains; each equalizer
 * change stops, re-initialises and restarts waveOut. The chain fields stay null until
 * Micvolampbtn_Click builds them, and volumeProviderexist keeps the slider handlers from touching
 * them before that. The form also reads an address string from a web request, opens links through
 * the shell, and can replace its own executable when a server reports a newer date.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NAudio.Wave;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Windows.Forms.Layout;
using System.Text;
using NAudio.Wave.SampleProviders;
using System.Net;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using NAudio.Dsp;
using boostmic7.codes;
using static boostmic7.codes.Upgraderoutine;
namespace boostmic7
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Built in the constructor with a reference to this form; it supplies adwebload,
        /// Versioncheck, adlink and currentFilePath for the handlers below.
        /// </summary>
        private Upgraderoutine upgraderoute;
        /// <summary>
        /// waveIn and waveOut are disposed and recreated each time the start button builds the
        /// chain, and waveOut is recreated again when the output device changes.
        /// </summary>
        WaveInEvent waveIn;
        WaveOutEvent waveOut;
        SignalGenerator signalGenerator;
        MixingSampleProvider mixer; // puts multiple inputs together
        /// <summary>
        /// Holds recorded bytes until playback pulls them: OnDataAvailable writes into it and the
        /// sample provider chain reads from it.
        /// </summary>
        BufferedWaveProvider bufferedWaveProvider;
        /// <summary>
        /// Holds "." until Form1_Load replaces it with the folder of the running executable.
        /// </summary>
        public string executablePathlocal = ".";
        /// <summary>
        /// Sets both the capture format and every PeakingEQ coefficient set, so the filters only
        /// match the audio while both use this same rate.
        /// </summary>
        private int sampleRate = 44100;
        ISampleProvider sampleProvider;
        VolumeSampleProvider volumeProvider;
        /// <summary>
        /// Stays false until the start button has built volumeProvider and pitchShifter, so
        /// Form1_Load and the sliders can set their controls before any audio objects exist.
        /// </summary>
        private bool volumeProviderexist = false;
        SmbPitchShiftingSampleProvider pitchShifter;
        ISampleProvider sourceProvider;
        private string currentFilePath = "";
        BiQuadFilter[] filters;
        /// <summary>
        /// Describes one equalizer band: centre frequency in Hz, gain in dB, Q, and the
        /// BiQuadFilter computed from them. Changing Gain alone does nothing to the audio, so the
        /// handlers below build a new Filter every time they change Gain.
        /// </summary>
        public class FilterSetting
        {
            public float Frequency { get; set; }
            public float Gain { get; set; }
            public float Q { get; set; }
            public BiQuadFilter Filter { get; set; }

            // 생성자
            public FilterSetting(float frequency, float gain, float q, BiQuadFilter filter)
            {
                Frequency = frequency;
                Gain = gain;
                Q = q;
                Filter = filter;
            }
        }
        /// <summary>
        /// True only between MouseDown and MouseUp on the volume bar, so MouseMove changes the
        /// volume only while the button is held.
        /// </summary>
        bool progressdrag = false;
        public Label progressBarlabel;
        /// <summary>
        /// Ten bands created by the start button; it is null before that, and both equalizer
        /// handlers return early in that case.
        /// </summary>
        public FilterSetting[] Filters;

        string adlink = "www.bravito.example";
        string adfilename = "";
        /// <summary>
        /// Drag flag for the pitch bar, working like progressdrag.
        /// </summary>
        bool pitchprogress = false;
        public ProgressBar downloadprogressBar;
        public System.Windows.Forms.Label progresslabel;
        private int adtrycnt;


        public Form1()
        {
            InitializeComponent();
            upgraderoute = new Upgraderoutine(this);// 변수 선언 및 초기화
        }
        /// <summary>
        /// WaveInEvent raises this event away from the UI thread, which is why DrawWaveform hands
        /// its bitmap over with BeginInvoke.
        /// </summary>
        void OnDataAvailable(object sender, WaveInEventArgs e)
        {
            // Keeps delay bounded: once half the buffer is waiting unplayed, the whole backlog is
            // dropped before the new block is added, so playback skips ahead instead of falling
            // further behind.
            if (bufferedWaveProvider.BufferedBytes >= bufferedWaveProvider.BufferLength / 2)
            {
                bufferedWaveProvider.ClearBuffer();
            }
            bufferedWaveProvider.AddSamples(e.Buffer, 0, e.BytesRecorded);
            if (checkBox1.Checked)
            {
                // Draws from the same raw block that was just queued, and only while checkBox1 is
                // ticked.
                DrawWaveform(e.Buffer, e.BytesRecorded);
            }
        }
        /// <summary>
        /// Each entry is written as "index: name" because the start and device-change handlers read
        /// the device number back with Split(':')[0], so this format has to stay.
        /// </summary>
        void InitializeAudioDevices()
        {
            // WaveIn 장치 처리
            List<string> waveInDeviceNames = new List<string>();
            for (int device = 0; device < WaveIn.DeviceCount; device++)
            {
                var deviceInfo = WaveIn.GetCapabilities(device);
                waveInDeviceNames.Add($"{device}: {deviceInfo.ProductName}");
            }
            listBox1.DataSource = waveInDeviceNames;

            // WaveOut 장치 처리
            List<string> waveOutDeviceNames = new List<string>();
            for (int device = 0; device < WaveOut.DeviceCount; device++)
            {
                var deviceInfo = WaveOut.GetCapabilities(device);
                waveOutDeviceNames.Add($"{device}: {deviceInfo.ProductName}");
            }
            listBox2.DataSource =  waveOutDeviceNames;
        }

        /// <summary>
        /// Reads the block as 16-bit signed samples, which matches the 16-bit mono capture format,
        /// and draws one vertical line per sample at x = sample index, so samples past the picture
        /// width fall off the canvas.
        /// </summary>
        void DrawWaveform(byte[] buffer, int bytesRecorded)
        {
            Bitmap bmp = new Bitmap(pictureBox1.Width, pictureBox1.Height);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.Transparent);
                int halfHeight = pictureBox1.Height / 2;
                using (Pen pen = new Pen(Color.Red)) // Define the pen color and width

                for (int index = 0; index < bytesRecorded; index += 2)
                {
                    short sample = BitConverter.ToInt16(buffer, index);
                    // Integer scaling: with a height of 100, halfHeight is 50 and a sample of
                    // 16384 gives y = 50 + 16384*50/32768 = 75. Positive samples therefore draw
                    // downward, because screen y grows downward.
                    int y = halfHeight + sample * halfHeight / 32768;
                    g.DrawLine(pen, index / 2, halfHeight, index / 2, y);
                }
            }
            // The bitmap is finished on the capture thread and swapped in on the UI thread; the
            // old image is disposed only after it is replaced, so the PictureBox never shows a
            // disposed image.
            pictureBox1.BeginInvoke((Action)(() =>
            {
                Image old = pictureBox1.Image;
                pictureBox1.Image = bmp;
                old?.Dispose();
            }));
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Playback and recording are stopped before their devices are disposed; the null
            // checks cover closing before the start button was ever used.
            waveOut?.Stop();
            waveIn?.StopRecording();
            waveOut?.Dispose();
            waveIn?.Dispose();
        }

        private void progressBar1_Click(object sender, EventArgs e)
        {
            // use a relative position and then scale to the actual size
            float value = (float)((MouseEventArgs)e).X / VolprogressBar1.Width * VolprogressBar1.Maximum;
            progressBar1value(value);
        }
        // 마우스 버튼을 누르면 드래깅 시작
        private void progressBar1_MouseDown(object sender, MouseEventArgs e)
        {
            progressdrag = true;
        }

        /// <summary>
        /// Rejects values outside 0..Maximum without changing anything. Otherwise it shows the
        /// truncated value on the bar and the value divided by 10 on the label and as the volume
        /// multiplier, so 25 gives "2.50" and Volume 2.5, and 10 is unity gain.
        /// </summary>
        private void progressBar1value(float volume)
        {


            if (volume > VolprogressBar1.Maximum || volume < 0)
            {
                return;
            }

            VolprogressBar1.Value = (int)volume;
            VolprogressBar1.Refresh();
            label2.Text = $"{volume / 10d:F2}";
            volume = (float)(volume / 10d);
            if (volumeProviderexist)//볼륨 변경
            {
                volumeProvider.Volume = volume;
            }
        }
        // 마우스 이동을 감지하여 드래깅 처리
        private void progressBar1_MouseMove(object sender, MouseEventArgs e)
        {
            if (!progressdrag)
                return;

            // Dragging past either end of the bar gives a negative value or one above Maximum,
            // which progressBar1value ignores.
            float relativeValue = (float)e.X / VolprogressBar1.Width * VolprogressBar1.Maximum;
            // 상대 위치를 사용하여 실제 크기로 조정
            progressBar1value(relativeValue);
        }

        // 마우스 버튼을 놓으면 드래깅 종료
        private void progressBar1_MouseUp(object sender, MouseEventArgs e)
        {
            progressdrag = false;
        }
        private async void Form1_Load(object sender, EventArgs e)//폼 불러올때 실행
        {
            // The sliders are set to 1.0x volume and 1.00x pitch before any chain exists, so only
            // the controls and labels change here.
            InitializeAudioDevices();
            progressBar1value(10);
            pitchprogressvalue(100);
            
             //프로그램의 실행 경로 구하기
            string executablePath = Process.GetCurrentProcess().MainModule.FileName;
            // Keeps only the directory of the full executable path.
            executablePath = Path.GetDirectoryName(executablePath);
            executablePathlocal = executablePath;
            //초기 메시지...
            errortxt.Text = $">사용방법< \r\n\r\nJaltafen.example 도네이트(기부) 해주시면 프로그램 올려놓는 서버 운영에 도움이 됩니다.\r\n  boostmic7 사용해 보세요~~~~\r\n장비리스트 로드 버튼을 누르면 마이크 장비 리스트가 뜹니다\r\n골라서 마이크 부스트 스타트 버튼을 누르면 증폭이 시작됩니다.\r\n멀티플 바를 마우스로 이리저리 조종하면 음량이 증폭됩니다.\r\n터보 볼 셋버튼을 누르면 옆의 택스트박스의 숫자(바꿀수있음)이 멀티플 배율 바 최고치 수치가 바뀝니다.\r\n더 증폭이 됩니다.\r\n핏치바를 조정하면 음성이 변합니다. 오리지날 피치 누르면 음성조정 기본값으로 변하고 위아래 화살표로 값 변경 가능함...\r\n이퀄라이져 맹그는중 " + '\u00A0' + "\r\nwav imagizer 채크하면 웨이브 파형이 보입니다.";
            // This runs on the UI context, so realipreadfunc can set its text box directly after
            // its await, and adwebload runs only after that request finishes or fails.
            await realipreadfunc(); // 인터넷에서 공인 IP 주소를 읽어옴.
            upgraderoute.adwebload();
        }
        private async Task<bool> realipreadfunc()//인터넷에서 IP 주소 읽기
        {
            try
            {
                using (HttpClient client = new HttpClient())
                {
                    string url = $"http://obvirel.example/ip/index.php?email=boostmic7&port=8888&side=client";
                    string str = await client.GetStringAsync(url);
                    string realip = str.Split(':')[1].Trim();
                    realipaddrtxt.Text = realip;
                }
            }
            catch (Exception e)
            {
                errorlog(e.ToString());
            }
            
            return true;
        }

        private void Micvolampbtn_Click(object sender, EventArgs e)
        {
            // Acts as a toggle: while a microphone is selected and playback is running it stops
            // both sides; otherwise it builds a new chain.
            if ((listBox1.SelectedItem != null)&&waveOut!=null && waveOut.PlaybackState == PlaybackState.Playing)
            {
                waveOut.Stop();
                waveIn?.StopRecording();
                Micvolampbtn.Text = "Start";
            }
            else
            {
                if (listBox1.SelectedItem != null)
                {
                    // This 32-bit float mono format is used only for the first buffer and the
                    // mixer. The buffer that feeds playback is created again below from
                    // waveIn.WaveFormat.
                    WaveFormat format = WaveFormat.CreateIeeeFloatWaveFormat(sampleRate, 1);

                    // listBox2의 선택된 장치 인덱스를 숫자로 변환합니다.
                    int deviceIndexToPlay = int.Parse(listBox2.SelectedItem.ToString().Split(':')[0]);
                    // 장치를 초기화하고 설정합니다.
                    waveOut?.Dispose();
                    waveIn?.Dispose();
                    waveOut = new WaveOutEvent { DeviceNumber = deviceIndexToPlay };

                    signalGenerator = new SignalGenerator()
                    {
                        Gain = 0.2,
                        Type = SignalGeneratorType.Sin
                    };

                    // Set up playback
                    bufferedWaveProvider = new BufferedWaveProvider(format);

                    mixer = new MixingSampleProvider(format);
                    mixer.AddMixerInput(bufferedWaveProvider.ToSampleProvider());

                    int waveInDevice = int.Parse(listBox1.SelectedItem.ToString().Split(':')[0]);
                    waveIn = new WaveInEvent
                    {
                        DeviceNumber = waveInDevice,  // 지정된 장치 번호
                        WaveFormat = new WaveFormat(sampleRate, 1)  // 44.1kHz, 1채널(Mono)
                    };
                    waveIn.DataAvailable += OnDataAvailable;

                    // WaveOut 초기화
                    bufferedWaveProvider = new BufferedWaveProvider(waveIn.WaveFormat);
                    sampleProvider = bufferedWaveProvider.ToSampleProvider();
                    // Starts from the bar's current setting, so a bar value of 10 gives Volume
                    // 1.0.
                    volumeProvider = new VolumeSampleProvider(sampleProvider) { Volume = VolprogressBar1.Value / 10f };
                    // 피치 시프팅 프로바이더 초기화
                    pitchShifter = new SmbPitchShiftingSampleProvider(volumeProvider)
                    {
                        PitchFactor = 1.0f  // 피치 조정 팩터
                    };
                    // 원하는 주파수와 게인을 가지는 필터 배열 초기화
                    Filters = new FilterSetting[]
                    {
                            new FilterSetting(60f, 0.0f,1f, BiQuadFilter.PeakingEQ(sampleRate, 60f,1, 0.0f)),
                            new FilterSetting(170f, 0.0f,1f, BiQuadFilter.PeakingEQ(sampleRate, 170f,1, 0.0f)),
                            new FilterSetting(310f, 0.0f, 1f, BiQuadFilter.PeakingEQ(sampleRate, 310f,1, 0.0f)),
                            new FilterSetting(600f, 0.0f, 1f, BiQuadFilter.PeakingEQ(sampleRate, 600f,1, 0.0f)),
                            new FilterSetting(1000f, 0.0f, 1f, BiQuadFilter.PeakingEQ(sampleRate, 1000f,1, 0.0f)),
                            new FilterSetting(3000f, 0.0f, 1f, BiQuadFilter.PeakingEQ(sampleRate, 3000f,1, 0.0f)),
                            new FilterSetting(6000f, 0.0f, 1f, BiQuadFilter.PeakingEQ(sampleRate, 6000f,1, 0.0f)),
                            new FilterSetting(12000f, 0.0f, 1f, BiQuadFilter.PeakingEQ(sampleRate, 12000f,1, 0.0f)),
                            new FilterSetting(14000f, 0.0f, 1f, BiQuadFilter.PeakingEQ(sampleRate, 14000f,1, 0.0f)),
                            new FilterSetting(16000f, 0.0f, 1f, BiQuadFilter.PeakingEQ(sampleRate, 16000f,1, 0.0f))
                    };
                    // Recording starts before playback so the buffer is already filling when
                    // waveOut first reads from it.
                    waveIn.StartRecording();
                    // The first chain always includes the filter stage, whatever
                    // equalizercheckBox2 shows.
                    waveOut.Init(new SampleProviderWithFilter(pitchShifter,Filters));
                    waveOut.Play();
                    Micvolampbtn.Text = "Stop";
                    // Set last, so the slider handlers touch volumeProvider and pitchShifter only
                    // after both exist.
                    volumeProviderexist = true;
                }
                else
                {
                    MessageBox.Show("Please select a microphone device.");
                }
            }
        }
        private void Micdeviceloadbtn_Click(object sender, EventArgs e)
        {
            InitializeAudioDevices();
        }

        private void label3_Click(object sender, EventArgs e)
        {
            string url = "http://jaltafen.example/index.php?ct=bankinfo";
            LinkLauncher(url);
        }
        /// <summary>
        /// UseShellExecute lets the shell open a URL in the default browser; any failure is shown
        /// in a message box instead of being thrown.
        /// </summary>
        private void LinkLauncher(string url)
        {
            try
            {
                ProcessStartInfo psi = new ProcessStartInfo();
                psi.FileName = url;
                psi.UseShellExecute = true;
                Process.Start(psi);
            }
            catch (Exception e)
            {
                MessageBox.Show("웹 브라우저를 열 수 없습니다: " + e.Message);
            }
        }

        private void Upgradebtn_Click(object sender, EventArgs e)
        {
            try
            {
                // All version checking is delegated to upgraderoute; an exception here is shown to
                // the user and also logged.
                upgraderoute.Versioncheck("jaltafen", "boostmic7", "", "");
           
            }
            catch (Exception ex)
            {
                MessageBox.Show("need server connection."+ex.ToString());
                errorlog("upgarde server online yet...");
            }
            
            
        }
        /// <summary>
        /// The server returns a base64-encoded yyyyMMdd string, which is compared with the creation
        /// date of the running executable, or of progname.exe when soundset is true. A newer server
        /// date offers a download that replaces the file and starts it.
        /// </summary>
        private async void upgraderoutine(string progname,bool soundset)
        {
            string URLpromaker;
            string currentFilePath;
            WebClient wc = new WebClient();
            string result = "";
            try
            {
                URLpromaker = $"http://jaltafen.example/upgrader.php?program=" + progname;
                result = wc.DownloadString(URLpromaker);
                // Base64 문자열을 바이트 배열로 변환
                byte[] data = Convert.FromBase64String(result);
                // 바이트 배열을 문자열로 변환
                string decodedString = Encoding.UTF8.GetString(data);
                errortxt.AppendText("version : " + decodedString + "\r\n");
                // ParseExact throws on anything that is not a yyyyMMdd date, sending control to
                // the outer catch before any comparison or download happens.
                DateTime serverDate = DateTime.ParseExact(decodedString, "yyyyMMdd", null);
                Process currentProc = Process.GetCurrentProcess();
                currentFilePath = currentProc.MainModule.FileName;
                //설정사운드 체크..
                if (soundset == true)
                {
                    // A bare file name, so it is looked up in the current working directory rather
                    // than next to the running executable.
                    currentFilePath = $"{progname}.exe";
                }
                FileInfo fileInfo = new FileInfo(currentFilePath);
                string currentTime = fileInfo.CreationTime.ToString("yyyyMMdd");

                errortxt.AppendText("System.DateTime.Now :" + DateTime.Now.ToString() + "\r\n");
                errortxt.AppendText("currentTime : " + currentTime + "\r\n");
                errortxt.AppendText("serverDate : " + decodedString + "\r\n");

                // Eight-digit yyyyMMdd values compare as integers in date order, because year,
                // month and day sit in decreasing place value.
                if (int.Parse(currentTime) < int.Parse(decodedString))
                {
                    errortxt.AppendText("서버파일이 최신입니다. \r\n");
                    if (MessageBox.Show("서버파일이 최신입니다 업그레이드 하시겠습니까?", "업그레이드 알림", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        
                        // The download and file work run on the thread pool, so messages from
                        // inside go through invokerichupdate instead of touching errortxt
                        // directly.
                        await Task.Run(() =>
                        {
                        try
                        {
                            // 서버에서 다운로드할 URL
                            URLpromaker = $"http://jaltafen.example/upgrader.php?program=" + progname + $"&upgrade=upgradenow";
                            result = wc.DownloadString(URLpromaker);
                            // Base64 문자열을 바이트 배열로 변환
                            byte[] data = Convert.FromBase64String(result);
                            // 확장자 변경(.txt -> .exe)
                            string currentextname= Path.GetExtension(currentFilePath);
                            // Only the file name is kept, so both paths are relative to the
                            // working directory; "tool.exe" gives "tool.exe" and "tool_b.exe".
                            // Replace changes every occurrence of the extension text in the path.
                            string filePath = Path.GetFileName(currentFilePath.Replace(currentextname, ".exe"));
                            string filePathbackup = Path.GetFileName(currentFilePath.Replace(currentextname, "_b.exe"));
                            try
                            {
                                // The old backup is removed first because File.Move throws when
                                // the target name already exists.
                                if (File.Exists(filePathbackup))
                                {
                                    File.Delete(filePathbackup);
                                }

                                // 이름 변경
                                File.Move(filePath, filePathbackup);

                                invokerichupdate("파일 이름이 변경되었습니다.", errortxt);
                            }
                            catch (IOException e)
                            {
                                invokerichupdate("파일을 이동하는 중 오류가 발생했습니다: " + e.Message, errortxt);
                            }

                            // 바이트 배열을 파일로 저장
                            File.WriteAllBytes(filePath, data);
                            // FileInfo 객체 생성
                            FileInfo runfileInfo = new FileInfo(filePath);
                            // 생성 시간 설정 (지금 시간으로)
                            runfileInfo.CreationTime = DateTime.Now;
                            // 파일 실행
                            Process.Start(filePath);
                            }
                            catch (Exception e)
                            {
                                invokerichupdate("파일 실행 실패: " + e.Message, errortxt);
                            }
                        });
                        // Only in the self-update case does the form wait three seconds and then
                        // end the process, leaving the copy it just started running.
                        if (!soundset)
                        {
                            await Task.Delay(3000);
                            Environment.Exit(0);
                        }

                    }
                    else
                    {
                        errortxt.AppendText("업그레이드를 취소했습니다.");
                    }
                }
            }
            catch (Exception e)
            {
                errortxt.AppendText(e.ToString());
            }
            wc.Dispose();
            if (soundset)
            {
                errortxt.Text = "press  Folder button for load sound set";
            }
        }
        private void progressBar2_Click(object sender, EventArgs e)
        {
            // Same position-to-value mapping as the volume bar, applied to the pitch bar.
            float value = (float)((MouseEventArgs)e).X / progressBar2.Width * progressBar2.Maximum;
            pitchprogressvalue(value);
        }
        private void progressBar2_MouseDown(object sender, MouseEventArgs e)
        {
            pitchprogress = true;
        }
        private void progressBar2_MouseMove(object sender, MouseEventArgs e)
        {
            if (!pitchprogress)
                return;

            float relativeValue = (float)e.X / progressBar2.Width * progressBar2.Maximum;
            // 상대 위치를 사용하여 실제 크기로 조정
            pitchprogressvalue(relativeValue);
        } 
        private void progressBar2_MouseUp(object sender, MouseEventArgs e)
        {
            pitchprogress = false;
        }
        /// <summary>
        /// Ignores values outside 0..Maximum. Otherwise the pitch factor is the value divided by
        /// 100, so 100 gives 1.00x and 150 gives 1.50x; the factor is applied only once the chain
        /// exists.
        /// </summary>
        private void pitchprogressvalue(float pitch)
        {


            if (pitch > progressBar2.Maximum || pitch < 0)
            {
                return;
            }

            progressBar2.Value = (int)pitch;
            progressBar2.Refresh();
            label4.Text = $"{pitch / 100f:F2}x(pitch)";
            if (volumeProviderexist)
            {
                pitchShifter.PitchFactor = pitch/100f;
            }
        }

        private void label5_Click(object sender, EventArgs e)
        {
            // Returns to the neutral factor 1.00x.
            pitchprogressvalue(100);
        }

        private void pitchup_Click(object sender, EventArgs e)
        {
            // Each step is 5 units, which is 0.05x; a step past either end of the bar is ignored.
            pitchprogressvalue(progressBar2.Value + 5);
        }

        private void pitchdown_Click(object sender, EventArgs e)
        {
            pitchprogressvalue(progressBar2.Value - 5);
        }

        /// <summary>
        /// Writes every band's settings to errortxt, creates the slider controls if needed, and
        /// then rebuilds playback with or without the filter stage. It relies on waveOut already
        /// existing.
        /// </summary>
        private void equalizercheckBox2_CheckedChanged(object sender, EventArgs e)
        {

            if (Filters == null)
            {
                return;
            }
            foreach (var Filter in Filters)
            {
                errortxt.AppendText($"Frequency: {Filter.Frequency},Q: {Filter.Q}, Gain: {Filter.Gain} \n");
            }
            int cnt = 0;
            string controlname = "equalizer";
            // Counts controls whose names start with "equalizer", including this check box.
            // Creation below runs only while three or fewer exist, so the thirty controls added on
            // the first run stop it from being repeated.
            foreach (Control control in base.Controls)
            {
                if (control.Name.StartsWith(controlname))
                {
                    cnt++;
                    if (cnt > 3)
                    {
                        break;
                    }
                }
            }

            for (int n=0;cnt <= 3 && n<Filters.Length;n++)
            {
                // Names come from the frequency, so 60 becomes "60" and 12000 becomes "12k";
                // vscrollset reverses this to find the band again.
                string eqname = Filters[n].Frequency.ToString();
                int frequency = int.Parse(eqname);
                if (frequency >= 1000)
                {
                    int kilohertz = frequency / 1000;
                    eqname = kilohertz.ToString() + "k";
                }

                // The value 50 is the centre and means 0 dB. With Maximum 112 and LargeChange 10,
                // the user can reach at most 103 (Maximum minus LargeChange plus 1).
                VScrollBar vScrollBar1 = new VScrollBar
                {
                    Name = $"equalizer{eqname}",
                    Text= eqname,
                    Size = new Size(18, 178),
                    Location = new Point(20 * n + 12, 19),
                    Maximum = 112,
                    LargeChange = 10,
                    SmallChange = 1,
                    Minimum = 0,
                    Value = 50,
                    Anchor = AnchorStyles.Top | AnchorStyles.Left
                };
                vScrollBar1.ValueChanged += new EventHandler(vscrollset);
                base.Controls.Add(vScrollBar1);



                // 레이블 생성
                Label scrollValueLabel = new Label
                {
                    Name = $"equalizervalue{eqname}",
                    Text = "0", // 초기값 설정
                    Font = new Font("arial", 6), // 폰트 작게 설정
                    AutoSize = true, // 자동 크기 조절 설정
                    Location = new Point(20 * n + 12, 1), // 레이블 위치를 스크롤 바 위로 설정
                };
                base.Controls.Add(scrollValueLabel);

                Label label = new Label
                {
                    Name = $"equalizerlabel{eqname}",
                    Text = eqname,
                    Font = new Font("arial", 6), // 폰트 작게 설정
                    AutoSize = true,
                    Location = new Point(20 * n + 12, 9 + vScrollBar1.Height + 8)

                };
                base.Controls.Add(label);
            }
            // Playback is rebuilt each time the box changes, so unticking it plays pitchShifter
            // directly without the filter stage.
            if (equalizercheckBox2.Checked)
            {
                waveOut.Stop();
                waveOut.Init(new SampleProviderWithFilter(pitchShifter, Filters));
                waveOut.Play();
            }
            else
            {
                waveOut.Stop();
                waveOut.Init(pitchShifter);
                waveOut.Play();
            }
        }

        /// <summary>
        /// The scale is inverted so that moving a bar up boosts its band. The label shows -2 times
        /// (value minus 50), and the filter gain is a fifth of that. At 40 the label shows 20 and
        /// the gain is 4 dB; at 0 it is +20 dB; at 103 it is -21.2 dB.
        /// </summary>
        private void vscrollset(object sender, EventArgs e)
        {
            VScrollBar vScrollBar = sender as VScrollBar;
            if (vScrollBar != null)
            {
                float value = -1 * (vScrollBar.Value - 50) * 2;
                string valuelabelname = "equalizervalue" + vScrollBar.Name.Replace("equalizer", "");

                foreach (Control control in this.Controls)
                {
                    if (control.Name == valuelabelname)
                    {
                        control.Text = value.ToString();
                    }
                }


                // Turns "12k" back into 12000 and finds the band with that frequency; if no band
                // matches, n stays 0 and the first band is changed.
                int frequency = int.Parse(vScrollBar.Name.Replace("equalizer", "").Replace("k", "000"));
                int n = 0;
                for (int check = 0; check < Filters.Length; check++)
                {
                    if (Filters[check].Frequency == frequency)
                    {
                        n = check;
                        break;
                    }
                }

                value = value * 2 / 10;
                Filters[n].Gain = value;
                // The band's filter is rebuilt because its coefficients depend on the new gain.
                Filters[n].Filter = BiQuadFilter.PeakingEQ(sampleRate, Filters[n].Frequency, Filters[n].Q,value);


                // Playback is rebuilt with the updated filters, or without the filter stage if the
                // box is unticked; either way the device restarts on every scroll step.
                if (equalizercheckBox2.Checked && waveOut != null)
                {
                    waveOut.Stop();
                    waveOut.Init(new SampleProviderWithFilter(pitchShifter, Filters));
                    waveOut.Play();
                }
                else
                {
                    waveOut.Stop();
                    waveOut.Init(this.pitchShifter);
                    waveOut.Play();
                }
            }
        }

        private void Turbovolsetbtn_Click(object sender, EventArgs e)
        {
            // Raising the bar's Maximum allows a stronger boost: a Maximum of 50 lets the volume
            // reach 5.0x. Text that is not an integer is ignored.
            if (int.TryParse(turbovolsertxt.Text, out int maximum))
            {
                VolprogressBar1.Maximum = maximum;
            }
        }

        /// <summary>
        /// Does nothing until the start button has built pitchShifter. After that, the old output
        /// device is disposed and a new one plays pitchShifter, without the filter stage.
        /// </summary>
        private void listBox2_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (pitchShifter == null)
            {
                return;
            }


            if (waveOut!=null)
            {
                waveOut.Stop();
                waveOut.Dispose();
            }

            int deviceIndexToPlay = int.Parse(listBox2.SelectedItem.ToString().Split(':')[0]);

            waveOut = new WaveOutEvent { DeviceNumber = deviceIndexToPlay };

            waveOut?.Init(pitchShifter);
            waveOut.Play();
        }

        private void adpictureBox1_Click(object sender, EventArgs e)
        {
            try
            {
            // The stored link has characters swapped back ('-' to '?', '~' to '/', '%' to '_').
            // The program path is appended as an ad parameter, using '?' or '&' depending on
            // whether the link already has a query.
            String adlinkparam = "http://" + upgraderoute.adlink.Replace("-","?").Replace("~","/").Replace("%","_");
            string programpath = upgraderoute.currentFilePath;
                // Spaces become '_', both slash kinds become '%', and ':' becomes '-', so "C:\My
                // App\x.exe" becomes "C-%My_App%x.exe".
                programpath = programpath.Replace(" ", "_").Replace("/", "%").Replace(@"\", "%").Replace(":", "-");
               
                if (!adlinkparam.Contains("?"))
                {
                    adlinkparam = adlinkparam +"?ad='" + programpath + "'";
                }
                else
                {
                    adlinkparam = adlinkparam + "&ad='" + programpath + "'";
                }
                LinkLauncher(adlinkparam);
            }
            catch (Exception ex)
            {
                errorlog(ex.ToString());
            }
        }

        private void adchangebtn_Click(object sender, EventArgs e)
        {
            upgraderoute.adwebload();
        }

        // An invoker method to update UI elements
        private void invokerichupdate(string text, RichTextBox targetrichtxtbox)
        {
            Invoke(new MethodInvoker(() =>
            {
                targetrichtxtbox.AppendText(text);
            }));
        }
        /// <summary>
        /// Returns early when the form is disposed or has no window handle, because Invoke needs a
        /// live handle; otherwise it appends the line on the UI thread and scrolls to it.
        /// </summary>
        public void errorlog(string logstring)
        {
            if (this == null || this.IsDisposed || !this.IsHandleCreated)
            {
                return;
            }
            Invoke(new MethodInvoker(() =>
            {
                errortxt.AppendText(logstring + Environment.NewLine);
                errortxt.ScrollToCaret();
            }));
        }

        /// <summary>
        /// Setting each bar back to 50 raises ValueChanged, so vscrollset resets and restarts
        /// playback once for every bar that moved. The loop then zeroes all ten bands and rebuilds
        /// once more. Every VScrollBar on the form is reset, not only the equalizer bars.
        /// </summary>
        private void resetequalizerbutton1_Click(object sender, EventArgs e)
        {
            if (Filters == null)
            {
                return;
            }

            foreach (Control control in this.Controls)
            {
                VScrollBar vScrollBar = control as VScrollBar;
                if (vScrollBar != null)
                {
                    vScrollBar.Value = 50;
                }
            }
            for (int n = 0; n < Filters.Length; n++)
            {
                Filters[n].Gain = 0;
                Filters[n].Filter = BiQuadFilter.PeakingEQ(sampleRate, Filters[n].Frequency, Filters[n].Q, 0);
            }
            if (equalizercheckBox2.Checked && waveOut != null)
            {
                waveOut.Stop();
                waveOut.Init(new SampleProviderWithFilter(pitchShifter, Filters));
                waveOut.Play();
            }
            else if (waveOut != null)
            {
                waveOut.Stop();
                waveOut.Init(this.pitchShifter);
                waveOut.Play();
            }
        }
    }
}
