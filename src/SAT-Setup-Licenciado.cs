/*
 * Unpacks an installer payload embedded in the executable into a new temp folder and runs a
 * PowerShell script from it, waiting until the script ends. The zip resource is copied to a file
 * and extracted under "content", where setup-embedded.ps1 must exist. Any exception shows its
 * message in an error box.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

internal static class SatSetupBootstrap {
    [STAThread]
    static void Main() {
        // A fresh GUID-named folder keeps extraction from hitting files left by earlier runs,
        // since ExtractToDirectory throws when a target file exists.
        string temp = Path.Combine(Path.GetTempPath(), "SAT-Setup-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(temp);

        try {
            using (Stream resource = typeof(SatSetupBootstrap).Assembly.GetManifestResourceStream("SatSetupPayload.zip")) {
                if (resource == null) throw new Exception("Payload não encontrado no instalador.");
                string payload = Path.Combine(temp, "sat-payload.bin");
                using (FileStream output = File.Create(payload)) {
                    resource.CopyTo(output);
                }
                string content = Path.Combine(temp, "content");
                Directory.CreateDirectory(content);
                ZipFile.ExtractToDirectory(payload, content);
            }

            string ps = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), @"System32\WindowsPowerShell\v1.0\powershell.exe");
            if (!File.Exists(ps)) {
                MessageBox.Show("O Windows PowerShell 5.1 não foi encontrado. Instale ou repare o recurso Windows PowerShell 5.1 e execute novamente o SAT Setup.", "Instalação do SAT", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            string script = Path.Combine(temp, "content", "setup-embedded.ps1");
            if (!File.Exists(script)) throw new Exception("O instalador está incompleto.");
            // -STA starts PowerShell in a single-threaded apartment, which Windows Forms UI
            // requires.
            var psi = new ProcessStartInfo(ps, "-NoLogo -NoProfile -ExecutionPolicy RemoteSigned -STA -File \"" + script + "\"");
            psi.UseShellExecute = false;
            psi.CreateNoWindow = true;
            psi.WindowStyle = ProcessWindowStyle.Hidden;
            // Start may return null, so the wait is guarded; the temp folder is never deleted
            // afterwards.
            Process p = Process.Start(psi);
            if (p != null) p.WaitForExit();
        } catch (Exception ex) {
            MessageBox.Show("Não foi possível iniciar a instalação do SAT.\r\n\r\n" + ex.Message, "Instalação do SAT", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
