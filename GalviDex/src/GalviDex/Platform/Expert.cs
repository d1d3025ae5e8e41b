/*
 * Finds and launches a numbered external application and loads its picture from the application
 * root directory. FindFile probes for WTE plus Nr with .exe, .mde, then .mdb, and stores the first
 * match in FullFilePath. Run passes that path, with an /entity argument, to the launcher.
 * FindPicture fills Bitmap on its own: from the built-in resource for number zero, otherwise from
 * the first matching image file.
 */
using System;
using System.Linq;
using System.IO;

namespace GalviDex.Platform
{
    public class Expert
    {
        public int Nr;
        public string FullFilePath;
        public byte[] Bitmap;
        public string ToolOrPartEntityName;

        private Expert() { }

        public Expert(int activeNr, string entity)
        {
            this.Nr = activeNr;
            this.ToolOrPartEntityName = entity;
        }

        public void Run()
        {
            // An empty path, which FindFile leaves when no candidate exists, skips the launch.
            if (this.FullFilePath != "")
            {
                Base.WTExpertAppLauncher appLauncher = new Base.WTExpertAppLauncher(this.FullFilePath, "WTExperts.NET");
                appLauncher.LaunchWTApp(String.Format("/entity:{0}", this.ToolOrPartEntityName), "", "");
            }
        }
        
        public bool FindFile()
        {
            // The array order sets precedence: with Nr 3, WTE3.exe wins over WTE3.mdb when both
            // exist.
            foreach (string ext in new string[] { ".exe", ".mde", ".mdb" })
            {
                string TestFullFilePath = Path.Combine(Base.WTIO.WTApplicationRootDirectory, "WTE" + Nr.ToString() + ext);
                if (File.Exists(TestFullFilePath))
                {
                    FullFilePath = TestFullFilePath;
                    return true;
                }
            }
            FullFilePath = "";
            return false;
        }
        
        public void FindPicture()
        {
            if (Nr == 0)
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    resdata.img.SYVATO.Save(ms, System.Drawing.Imaging.ImageFormat.Bmp);
                    Bitmap = ms.ToArray();
                }
            }
            else
            {
                // If no image matches, Bitmap keeps whatever it held before.
                foreach (string ext in new string[] { ".bmp", ".png", ".jpg" })
                {
                    string SubFile = Path.Combine(Base.WTIO.WTApplicationRootDirectory, "WTE" + Nr.ToString() + ext);
                    if (File.Exists(SubFile))
                    {
                        Bitmap = File.ReadAllBytes(SubFile);
                        return;
                    }
                }
            }
        }
    }
}
