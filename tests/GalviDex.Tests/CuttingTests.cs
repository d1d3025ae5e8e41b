/*
 * Checks the cutting-data calculations, the input validators, user lookup and rights, and the save
 * button of a lathe form against one seeded database. xUnit builds each IClassFixture before the
 * first test of CuttingTests and shares it across the class's tests: SeedDatabase gives a fresh
 * database file, and XDisplay gives the forms an X display. It does this even for XDisplay, which
 * the constructor never takes. Every expected number fits spindle speed S = vc·1000/(π·D), capped
 * at the machine's 8000, and feed F = S·fz·teeth, each rounded.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using GalviDex.Base;
using GalviDex.Base.UI;
using GalviDex.CutCalc;
using GalviDex.Platform.WTEntities;
using GalviDex.SYVATO;
using Xunit;

namespace GalviDex.Tests
{
    public class SeedDatabase
    {
        public readonly WTDataProvider WTDP;

        public SeedDatabase()
        {
            // A new GUID per fixture gives each test class its own file, so no run sees rows left
            // by an earlier one.
            string path = Path.Combine(Path.GetTempPath(), "galvidex-tests-" + Guid.NewGuid().ToString("N") + ".db");
            Environment.SetEnvironmentVariable("LANRINOR_SQLITE_DB", path);
            WTDP = WTDataProvider.GetInstance(path);
            // seed.sql is read from beside the test assembly and runs before any test, on an empty
            // file.
            WTDP.ExecuteNonQuery(File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(SeedDatabase).Assembly.Location), "seed.sql")), null);
            // The field is static, so every CuttingOperation in the process uses this provider
            // from now on, including the ones the form test creates.
            CuttingOperation.WTE0DP = WTDP;
        }
    }

    /// <summary>The X display the forms need: an Xvfb of its own where DISPLAY is unset.</summary>
    public class XDisplay : IDisposable
    {
        private readonly Process Xvfb;

        public XDisplay()
        {
            // An existing display is used as it is, and Xvfb stays null, so Dispose then does
            // nothing.
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY"))) return;
            // With -displayfd 1, Xvfb picks a free display number and writes it to its standard
            // output, which is redirected here so it can be read.
            Xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -screen 0 1024x768x24") { UseShellExecute = false, RedirectStandardOutput = true });
            // ReadLine waits until Xvfb has printed the number, so no form is created before the
            // server is ready.
            Environment.SetEnvironmentVariable("DISPLAY", ":" + Xvfb.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            if (Xvfb != null) Xvfb.Kill();
        }
    }

    /// <summary>Seed: tool 1 (Sort HM: V0 100, VFaktor 1.2, R0 3), material class 1, machine 1 (Smax 8000).</summary>
    public class CuttingTests : IClassFixture<SeedDatabase>, IClassFixture<XDisplay>
    {
        private readonly WTDataProvider WTDP;

        public CuttingTests(SeedDatabase db)
        {
            WTDP = db.WTDP;
        }

        private CuttingDataOut Calc(CuttingOperation op, CuttingDataIn dataIn)
        {
            // Each calculation runs after the same fixed setup with the seed's record numbers.
            op.Initialize(1, 1, 1);
            op.InitializeToolPart(0, 1);
            return op.Calc(dataIn);
        }

        private static void AssertOut(CuttingDataOut o, float vc, float fz, int s, float f)
        {
            // vc, S and F must match exactly, and fz only to three decimals.
            Assert.Equal(vc, o.VC);
            Assert.Equal(fz, o.fz, 3);
            Assert.Equal(s, o.S);
            Assert.Equal(f, o.F);
        }

        [Fact]
        public void Drilling_WithInternalCooling()
        {
            // 4202 = 132·1000/(π·10) rounded, and 252 = 4202·0.06 rounded.
            AssertOut(Calc(new Drilling(WTDP), new DrillingDataIn(30, 10, true)), 132, 0.06f, 4202, 252);
        }

        [Fact]
        public void Drilling_SpindleSpeedCappedAtSmax()
        {
            // 132·1000/(π·2) is about 21008, above Smax, so S stays 8000 and F = 8000·0.06 = 480.
            AssertOut(Calc(new Drilling(WTDP), new DrillingDataIn(6, 2, true)), 132, 0.06f, 8000, 480);
        }

        [Fact]
        public void Drillout()
        {
            DrilloutDataOut o = (DrilloutDataOut)Calc(new Drillout(WTDP), new DrilloutDataIn(1, 20, 2, false));
            // 1910 = 120·1000/(π·20) rounded, and 191 = 1910·0.05·2.
            AssertOut(o, 120, 0.05f, 1910, 191);
            Assert.Equal(0.8f, o.SchneidenRadius);
        }

        [Fact]
        public void Lathe()
        {
            AssertOut(Calc(new Lathe(WTDP), new LatheDataIn(2, 40)), 302, 0.09f, 2403, 216);
        }

        [Fact]
        public void Reaming()
        {
            ReamingDataOut o = (ReamingDataOut)Calc(new Reaming(WTDP), new ReamingDataIn(12));
            AssertOut(o, 60, 0.05f, 1592, 80);
            Assert.Equal(0.22f, o.ReamingOverSize, 3);
        }

        [Fact]
        public void Screw_PitchGivesFeed()
        {
            AssertOut(Calc(new Screw(WTDP), new ScrewDataIn(10, false, 1.5f, 0, false)), 48, 1.5f, 1528, 2292);
        }

        [Fact]
        public void Planen()
        {
            // 1375 = 216·1000/(π·50) rounded, and 1100 = 1375·0.2·4.
            AssertOut(Calc(new Planen(WTDP), new PlanenDataIn(0.2f, 50, 4)), 216, 0.2f, 1375, 1100);
        }

        [Fact]
        public void Milling()
        {
            // 3820 = 120·1000/(π·10) rounded, and 764 = 3820·0.05·4.
            AssertOut(Calc(new Milling(WTDP), new MillingDataIn(5, 2, 10, 4, false)), 120, 0.05f, 3820, 764);
        }

        [Fact]
        public void LatheForm_FailedCalculation_LeavesNothingToSave()
        {
            // TempSettings is a singleton, so these values stay set for later tests in the
            // process.
            TempSettings.GetInstance().ActiveToolNr = 1;
            TempSettings.GetInstance().UserName = "cutter";
            CuttingOperation cutOp = new CuttingOperation(WTDP);
            cutOp.Initialize(ToolAndPartBase.GetCurrentToolPart("Tool", WTDP));
            using (LatheForm form = LatheForm.GetInstance(cutOp))
            {
                Func<string, Control> find = name => form.Controls.Find(name, true)[0];
                // Calc is non-public, so it is called through reflection. Any exception it throws
                // therefore arrives wrapped in a TargetInvocationException, which is why the test
                // unwraps InnerException.
                MethodInfo calc = typeof(OperationBaseForm).GetMethod("Calc", BindingFlags.Instance | BindingFlags.NonPublic);
                find("txt_D").Text = "10";
                find("txt_ae").Text = "2";
                calc.Invoke(form, null);
                // A successful calculation must enable saving before the failing case can show
                // that saving gets disabled again.
                Assert.True(find("btnSave").Enabled);

                // b greater than D: the calculation throws after the new input is taken.
                find("txt_ae").Text = "11";
                TargetInvocationException ex = Assert.Throws<TargetInvocationException>(() => calc.Invoke(form, null));
                Assert.IsType<CutCalcException>(ex.InnerException);
                Assert.False(find("btnSave").Enabled);
            }
        }

        [Fact]
        public void MissingDiameter_IsParameterMissingError()
        {
            // A diameter of 0 counts as missing and is not treated as a value to calculate with.
            CutCalcException ex = Assert.Throws<CutCalcException>(() => Calc(new Drilling(WTDP), new DrillingDataIn(0, 0, false)));
            Assert.Equal(CutCalcException.ErrorCodes.ParameterMissingError, ex.MsgNo);
        }

        [Fact]
        public void Validators_RejectEmptyAndNonPositive()
        {
            // Validate returns the exception as its result and does not throw it. Empty text and 0
            // both give a WTValidationException, and a positive value comes back parsed.
            Assert.IsType<WTValidationException>(new FloatValueDefinedValidator().Validate(""));
            Assert.IsType<WTValidationException>(new FloatValueDefinedValidator().Validate("0"));
            Assert.Equal(3f, new FloatValueDefinedValidator().Validate("3"));
            Assert.IsType<WTValidationException>(new IntValueDefinedValidator().Validate("0"));
            Assert.Equal(4, new IntValueDefinedValidator().Validate("4"));
            // Text that is not a number gives some exception object back, of any type.
            Assert.IsAssignableFrom<Exception>(new BaseTypeValidator<float>().Validate("x"));
        }

        [Fact]
        public void Users_PasswordAndCutDataRight()
        {
            AppUser cutter = AppUser.GetUserByName(WTDP, "cutter");
            // The seed gives user cutter the password cutter.
            Assert.True(cutter.IsPasswordValid("cutter"));
            Assert.False(cutter.IsPasswordValid("wrong"));
            Assert.True(cutter.GetRight("CutData_ND"));
            Assert.False(AppUser.GetUserByName(WTDP, "viewer").GetRight("CutData_ND"));
            // An unknown name gives null and does not throw.
            Assert.Null(AppUser.GetUserByName(WTDP, "nobody"));
        }
    }
}
