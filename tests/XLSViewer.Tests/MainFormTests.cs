/*
 * UI tests that build MainForm in the test process, reach its private fields and methods by
 * reflection, and answer each modal dialog it raises from a timer. Each test points
 * XDG_CONFIG_HOME at a fresh temporary folder, which Unix runtimes use for ApplicationData, so
 * Config.xml is read and written there. It also rewrites WhiteLabeling.xml and Custom.xml beside
 * the test binary and reruns AppSettings' static constructor so they take effect. Dispose removes
 * both files and deletes the temporary folder, so no test sees another's settings.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Bytescout.Spreadsheet;
using Xunit;

// Each test starts MainForm as Program does, with its own settings folder and settings files.
public class MainFormTests : IDisposable
{
    /// <summary>
    /// The flags for private instance members, used for MainForm's fields and methods and for
    /// Control.OnClick.
    /// </summary>
    private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
    /// <summary>
    /// A random name under the temp folder, new for each test because xUnit builds a new instance
    /// of the class per test.
    /// </summary>
    private readonly string _settingsHome = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
    private MainForm _form;

    public MainFormTests()
    {
        // Set before Settings reruns AppSettings' static constructor, so Config is read from under
        // _settingsHome rather than the user's own folder.
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _settingsHome);
        // Removes any settings files left beside the program and reloads the defaults before the
        // test starts.
        Settings(null, null);
    }

    public void Dispose()
    {
        // _form stays null in a test that never calls Start.
        if (_form != null)
            _form.Dispose();
        Settings(null, null);
        // The folder only appears once Config has been saved, as the exit test checks.
        if (Directory.Exists(_settingsHome))
            Directory.Delete(_settingsHome, true);
    }

    private static string Data(string name)
    {
        // Data("") gives the Data folder itself, which the white-labeling test passes as a start
        // folder.
        return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", name);
    }

    // writes (or removes, when null) WhiteLabeling.xml and Custom.xml beside the program, then has AppSettings read anew
    private static void Settings(string whiteLabeling, string custom)
    {
        // Each body is inner XML only and is wrapped in a root named like the file, matching the
        // XmlRoot names; for example custom "<TopmostWindow>true</TopmostWindow>" becomes
        // "<Custom><TopmostWindow>true</TopmostWindow></Custom>".
        foreach (var file in new[] { Tuple.Create("WhiteLabeling", whiteLabeling), Tuple.Create("Custom", custom) })
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file.Item1 + ".xml");
            // File.Delete on a file that is already gone does nothing, so null can be passed in
            // every test.
            if (file.Item2 == null)
                File.Delete(path);
            else
                File.WriteAllText(path, "<" + file.Item1 + ">" + file.Item2 + "</" + file.Item1 + ">");
        }
        // Invoking the type initializer runs the static constructor again, which otherwise runs
        // once per process; this replaces Config, WhiteLabeling and Custom with what the files now
        // hold.
        typeof(AppSettings).TypeInitializer.Invoke(null, null);
    }

    private MainForm Start(params string[] args)
    {
        _form = new MainForm(args);
        // DoEvents handles the messages queued by showing the window, so the form's work on being
        // shown is done before the test inspects it.
        _form.Show();
        Application.DoEvents();
        return _form;
    }

    private T Field<T>(string name)
    {
        // GetField gives null for a name MainForm lacks, which fails here with a
        // NullReferenceException.
        return (T)typeof(MainForm).GetField(name, Private).GetValue(_form);
    }

    private void Click(string item)
    {
        // PerformClick raises Click as a user's click does; when the handler shows a modal dialog
        // it returns only after that dialog closes, so such clicks go through Answer.
        Field<ToolStripItem>(item).PerformClick();
    }

    // does what a user does, and answers each dialog that it brings up; returns the last dialog, or null
    private static Form Answer(Action action, Action<Form> answer)
    {
        Form dialog = null;
        // The Windows Forms timer ticks on the UI thread, inside any nested modal loop that action
        // runs, which is how answer reaches a dialog while action is blocked.
        using (Timer timer = new Timer { Interval = 100 })
        {
            timer.Tick += delegate
            {
                // A dialog already answered is skipped while it stays open, so each dialog is
                // answered once; a second one, such as the error box after the password dialog, is
                // caught on a later tick.
                Form next = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f != dialog);
                if (next != null)
                    answer(dialog = next);
            };
            // Started before action so it can fire during action's modal loops; leaving the using
            // block disposes and stops it.
            timer.Start();
            action();
        }
        return dialog;
    }

    private static void Press(Form dialog, string text)
    {
        // Only the dialog's direct controls are searched, and First throws when no button has that
        // text, so the test fails at once.
        dialog.Controls.OfType<Button>().First(b => b.Text == text).PerformClick();
    }

    // types into the dialog's last box of that kind (the open dialog's file name follows its filter) and presses the button
    private static Action<Form> Type<T>(string text, string button) where T : Control
    {
        return d =>
        {
            // The exact-type check passes over controls derived from T, and Last throws when the
            // dialog has none of type T.
            d.Controls.OfType<T>().Last(c => c.GetType() == typeof(T)).Text = text;
            Press(d, button);
        };
    }

    // the cells that the viewer shows, a grid for each sheet
    private DataGridView[] Grids()
    {
        // A null viewer counts as no grids, as when no document has been shown.
        SpreadsheetControl viewer = Field<SpreadsheetControl>("_spreadsheetControl");
        if (viewer == null)
            return new DataGridView[0];
        // Relies on the stub viewer's layout: its first control is the TabControl, and each page
        // holds just the grid.
        return ((TabControl)viewer.Controls[0]).TabPages.Cast<TabPage>().Select(p => (DataGridView)p.Controls[0]).ToArray();
    }

    // the window manager makes the window fill the screen, in its own time
    private bool Maximized()
    {
        // Waits up to 20 × 100 ms = 2 s for the width to reach the working area, so a window that
        // is not maximized costs two seconds before false.
        for (int i = 0; i < 20 && _form.Width < SystemInformation.WorkingArea.Width; i++)
        {
            System.Threading.Thread.Sleep(100);
            Application.DoEvents();
        }
        return _form.Width >= SystemInformation.WorkingArea.Width;
    }

    private static string Title(string registration)
    {
        return "Simple XLS Viewer " + typeof(MainForm).Assembly.GetName().Version + " (" + registration + ")";
    }

    [Fact]
    public void Start_ShowsTheMenuButtonsAndWelcome()
    {
        Start();

        Assert.Equal(Title("evaluation version"), _form.Text);
        Assert.Equal(new[] { "Open...", "", "Exit" }, Field<ToolStripMenuItem>("fileMenuItem").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
        Assert.Equal(Keys.Control | Keys.O, Field<ToolStripMenuItem>("openMenuItem").ShortcutKeys);
        Assert.Equal(new[] { "Get Support", "About" }, Field<ToolStripMenuItem>("helpMenuItem").DropDownItems.Cast<ToolStripItem>().Select(i => i.Text));
        foreach (string item in new[] { "btnDevelopProgram", "btnDevelopersWebsite", "btnFreeOfficeComponents", "registerMenuItem", "supportMenuItem" })
            Assert.True(Field<ToolStripItem>(item).Available, item);
        Assert.NotNull(Field<ToolStripItem>("registerMenuItem").Image);
        Assert.Equal("Click here to open file", Field<Label>("_lblWelcome").Text);
        // With no Custom.xml, Custom is null, so the window starts neither maximized nor topmost.
        Assert.False(Maximized() || _form.TopMost);
    }

    [Fact]
    public void CommandLine_OpensAnExistingFileOnly()
    {
        // Not wrapped in Answer, since a missing path must raise no dialog; one would block the
        // test here.
        Start(Data("missing.xls"));
        Assert.Equal(Title("evaluation version"), _form.Text);
        Assert.Empty(Grids());
        // Each Start replaces _form, so the earlier form is disposed by hand; Dispose only handles
        // the last one.
        _form.Dispose();

        // a file that is no spreadsheet shows the error
        Assert.Equal("Simple XLS Viewer", Answer(() => Start(typeof(MainForm).Assembly.Location), d => Press(d, "OK")).Text);
        Assert.Empty(Grids());
        _form.Dispose();

        Start(Data("small.xls"));
        Assert.StartsWith("small.xls - ", _form.Text);
        DataGridView grid = Grids().Single();
        Assert.Equal("Fruit", grid.Parent.Text);
        Assert.Equal(new[] { "A", "B", "C" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
        Assert.Equal("Pear", grid.Rows[2].Cells[0].Value);
        // Cells keep the reader's value types, so the number compares as the double 2.0.
        Assert.Equal(2.0, grid.Rows[2].Cells[2].Value);
        Assert.False(Field<Label>("_lblWelcome").Visible);
    }

    [Fact]
    public void OpenDialog_FromTheWelcomeLabelAndTheMenu_ReplacesTheFileShown()
    {
        Start();
        Assert.Equal("Excel files (*.xls;*.xlsx)|*.xls;*.xlsx|All files (*.*)|*.*", Field<OpenFileDialog>("openFileDlg").Filter);

        // The welcome label is clicked by calling the protected Control.OnClick, which raises its
        // Click event as a user's click does.
        Answer(() => typeof(Control).GetMethod("OnClick", Private).Invoke(Field<Label>("_lblWelcome"), new object[] { EventArgs.Empty }), Type<ComboBox>(Data("small.xls"), "Open"));
        Assert.Equal("Fruit", Grids().Single().Parent.Text);

        // Opening a second file replaces the first, so afterwards only two-sheets.xlsx's sheets
        // are shown.
        Answer(() => Click("openMenuItem"), Type<ComboBox>(Data("two-sheets.xlsx"), "Open"));
        Assert.StartsWith("two-sheets.xlsx - ", _form.Text);
        Assert.Equal(new[] { "Cities", "Seas" }, Grids().Select(g => g.Parent.Text));
        Assert.Equal("North Sea", Grids()[1].Rows[1].Cells[0].Value);
    }

    [Fact]
    public void ProtectedWorkbook_AsksForThePassword()
    {
        // The password dialog comes up during Start, so Start itself runs inside Answer.
        Answer(() => Start(Data("protected.xlsx")), Type<TextBox>("secret", "OK"));

        Assert.Equal("Secret", Grids().Single().Parent.Text);
        Assert.Equal("Hidden", Grids().Single().Rows[0].Cells[0].Value);
    }

    [Fact]
    public void ProtectedWorkbook_CancelKeepsTheWindowAndAWrongPasswordShowsTheError()
    {
        Start(Data("small.xls"));
        MethodInfo open = typeof(MainForm).GetMethod("OpenDocument", Private);

        // Reflection wraps exceptions in TargetInvocationException, so these calls pass only if
        // OpenDocument handles a cancelled or failed load itself.
        Answer(() => open.Invoke(_form, new object[] { Data("protected.xlsx") }), d => Press(d, "Cancel"));
        Assert.Equal("Fruit", Grids().Single().Parent.Text);

        // The callback sees both dialogs in turn, first the password dialog and then the error
        // box, which Answer returns.
        Form error = Answer(() => open.Invoke(_form, new object[] { Data("protected.xlsx") }), d =>
        {
            if (d is PasswordDialog)
                Type<TextBox>("wrong", "OK")(d);
            else
                Press(d, "OK");
        });
        Assert.Equal("Simple XLS Viewer", error.Text);
        Assert.Equal("Fruit", Grids().Single().Parent.Text);
    }

    [Fact]
    public void ColumnWidths_SetTheFirstSheetsColumns()
    {
        // Two widths for three columns: column C takes 90 too, and the second sheet keeps
        // DataGridView's default of 100, so only the first sheet is sized.
        Settings(null, "<ColumnWidths>60,90</ColumnWidths>");
        Start(Data("two-sheets.xlsx"));

        Assert.Equal(new[] { 60, 90, 90 }, Grids()[0].Columns.Cast<DataGridViewColumn>().Select(c => c.Width));
        Assert.Equal(100, Grids()[1].Columns[0].Width);
    }

    [Fact]
    public void ColumnWidths_AWidthThatDoesNotParseIsPassedOver()
    {
        // Column B keeps the default 100 because " x" does not parse, while A and C still get 60.
        Settings(null, "<ColumnWidths>60, x</ColumnWidths>");
        Start(Data("two-sheets.xlsx"));

        Assert.Equal(new[] { 60, 100, 60 }, Grids()[0].Columns.Cast<DataGridViewColumn>().Select(c => c.Width));
    }

    [Fact]
    public void StartupOptions_MaximizeAndTopmost()
    {
        Settings(null, "<MaximizeOnStartup>true</MaximizeOnStartup><TopmostWindow>true</TopmostWindow>");
        Start();

        Assert.True(Maximized());
        Assert.True(_form.TopMost);
    }

    [Fact]
    public void WhiteLabeling_TitleButtonsAndCustomOpenDialog()
    {
        Settings("<ApplicationTitle>Acme Sheets</ApplicationTitle><HideToolbarAdvertisingButtons>true</HideToolbarAdvertisingButtons><CustomOpenFileDialog>true</CustomOpenFileDialog>", null);
        // No file argument is given, so the title is the bare ApplicationTitle; the test expects
        // the custom dialog to list the folder passed after "/F-dirbehind".
        Start("/F-dirbehind", Data("") + "/");
        Assert.Equal("Acme Sheets", _form.Text);
        foreach (string item in new[] { "btnDevelopProgram", "btnDevelopersWebsite", "btnFreeOfficeComponents", "supportMenuItem" })
            Assert.False(Field<ToolStripItem>(item).Available, item);

        string[] listed = null;
        Answer(() => Click("openMenuItem"), d =>
        {
            ListBox files = d.Controls.OfType<ListBox>().Single();
            listed = files.Items.Cast<string>().ToArray();
            files.SelectedItem = "small.xls";
            Press(d, "Open");
        });

        // The ListBox sorts the names, and missing.xls is absent because only existing files are
        // listed.
        Assert.Equal(new[] { "protected.xlsx", "small.xls", "two-sheets.xlsx" }, listed);
        Assert.Equal("small.xls - Acme Sheets", _form.Text);
        Assert.Equal("Fruit", Grids().Single().Parent.Text);
    }

    [Fact]
    public void WindowPlacement_IsSavedOnClosingAndRestored()
    {
        Start();
        // Closing writes Config, and Settings(null, null) reruns the static constructor, so the
        // next form reads the bounds back from Config.xml rather than from memory.
        _form.Bounds = new Rectangle(10, 20, 500, 400);
        Application.DoEvents();
        _form.Close();
        Settings(null, null);
        Assert.Equal(new Rectangle(10, 20, 500, 400), Start().Bounds);

        // Mono reads no maximized state back from the window manager: this is what SizeChanged records elsewhere
        AppSettings.Config.IsMaximized = true;
        _form.Close();
        Settings(null, null);
        Start();
        Assert.True(Maximized());
    }

    [Fact]
    public void Register_RefusedKeysAreClearedAndTheTitleStaysEvaluation()
    {
        Start();
        // Two keys of different shapes, both refused; before each round a stored name and key are
        // set so the test can check that the dialog shows them.
        foreach (string key in new[] { "ABCD-1234", "ABCDE_FGHIJ_KLMNO_PQRST" })
        {
            AppSettings.Config.LicenseName = "Stored Name";
            AppSettings.Config.LicenseKey = "STORED-KEY";
            string[] shown = null;
            Answer(() => Click("registerMenuItem"), d =>
            {
                LicenseDialog license = (LicenseDialog)d;
                shown = new[] { license.LicenseName, license.RegistrationKey };
                license.LicenseName = "Test User";
                license.RegistrationKey = key;
                Press(d, "OK");
            });

            Assert.Equal(new[] { "Stored Name", "STORED-KEY" }, shown);
            Assert.Equal(new[] { "", "" }, new[] { AppSettings.Config.LicenseName, AppSettings.Config.LicenseKey });
            Assert.Equal(Title("evaluation version"), _form.Text);
        }
    }

    [Fact]
    public void About_ShowsProductAndVersion()
    {
        Start();
        string text = null;
        Answer(() => Click("aboutMenuItem"), d =>
        {
            text = d.Controls.OfType<Label>().Single().Text;
            Press(d, "OK");
        });

        Assert.Equal("Simple XLS Viewer " + typeof(MainForm).Assembly.GetName().Version, text);
    }

    [Fact]
    public void Links_ShowTheErrorWhenTheAddressCannotBeOpened()
    {
        Start();
        foreach (string item in new[] { "btnDevelopProgram", "btnDevelopersWebsite", "btnFreeOfficeComponents", "supportMenuItem" })
        {
            // Each link is expected to fail to open here and show a message box titled with the
            // product name; message is null if nothing showed.
            Form message = Answer(() => Click(item), d => Press(d, "OK"));
            Assert.True(message != null, item);
            Assert.Equal("Simple XLS Viewer", message.Text);
        }
    }

    [Fact]
    public void Exit_ClosesAndSavesTheSettings()
    {
        Start();
        // Exit closes the form with no dialog, so it is not wrapped in Answer.
        Click("exitMenuItem");

        Assert.True(_form.IsDisposed);
        // The file sits in XLSViewer under _settingsHome, the path ConfigFile builds from
        // ApplicationData.
        Assert.Contains("<Config", File.ReadAllText(Path.Combine(_settingsHome, "XLSViewer", "Config.xml")));
    }
}
