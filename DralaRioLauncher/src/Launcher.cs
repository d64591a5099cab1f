/*
 * Shows a settings form for graphics and audio options, then launches the game. On construction it
 * fills the resolution list from the display driver and loads the saved INI file, or uses defaults
 * when no file exists. Start writes each control's text into the shared IniParser store, saves it,
 * runs the game executable and exits; Quit or Esc exits without saving. Values are stored and
 * matched by each item's displayed text, so the item texts double as the file format.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using System.IO;
using System.Collections.Generic;

namespace DralaRioLauncher
{
    public class Launcher : System.Windows.Forms.Form
	{
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label resolution_label;
        private System.Windows.Forms.Label mode_label;
        private System.Windows.Forms.ComboBox resolution_box;
        private System.Windows.Forms.ComboBox mode_box;
        private System.Windows.Forms.Label anti_aliasing_label;
        private System.Windows.Forms.Label vertical_sync_label;
        private System.Windows.Forms.ComboBox anti_aliasing_box;
        private System.Windows.Forms.ComboBox vertical_sync_box;
        private System.Windows.Forms.Label dynamic_shadows_label;
        private System.Windows.Forms.ComboBox dynamic_shadows_box;
        private System.Windows.Forms.Label sound_volume_label;
        private System.Windows.Forms.Label music_volume_label;
        private System.Windows.Forms.NumericUpDown sound_volume_numeric;
        private System.Windows.Forms.NumericUpDown music_volume_numeric;
        private System.Windows.Forms.Button start_game_button;
        private System.Windows.Forms.Button quit_button;
        private System.Windows.Forms.Label version_number_label;

        /// <summary>
        /// These paths are relative to the working directory, so the launcher must run from the
        /// folder that holds the game data and executable.
        /// </summary>
        private const string CONFIG_PATH = "dralario_Data/Config/";
        private const string FILE_NAME = "config.ini";
        private const string GAME_EXE_PATH = "dralario.exe";

        public Launcher()
        {
            // Controls must exist before anything below touches them, and the resolution list must
            // be filled before saved values try to select an item in it.
            InitializeComponent();
            InitializeResolution();

            if (File.Exists(CONFIG_PATH + FILE_NAME))
            {
                IniParser.ParseIniFile(CONFIG_PATH + FILE_NAME);
                InitializeStartValues();
            }
            else
            {
                DefaultValues();
            }
        }
        
        private void InitializeResolution()
        {
            string[] resolutions = Resolution.GetResolutions();
            resolution_box.Items.AddRange(Resolution.SortResolutions(resolutions));
        }

        private void InitializeStartValues()
        {
            string width = IniParser.GetSetting("Graphics", "Width");
            string height = IniParser.GetSetting("Graphics", "Height");
            if (string.IsNullOrEmpty(width) || string.IsNullOrEmpty(height))
                resolution_box.SelectedIndex = 0;
            else
                resolution_box.Text = width + " x " + height;
            // Setting Text on a drop-down list selects only an exactly matching item. A saved size
            // the display no longer offers can leave no selection, so the first entry is used
            // instead.
            if (resolution_box.SelectedIndex < 0)
                resolution_box.SelectedIndex = 0;

            // Each saved text must match an item exactly, for example "Fullscreen" or "MSAA 4x".
            // The fallback indices here are the same ones DefaultValues uses.
            string window_mode = IniParser.GetSetting("Graphics", "Fullscreen");
            if (string.IsNullOrEmpty(window_mode))
                mode_box.SelectedIndex = 0;
            else
                mode_box.Text = window_mode;

            string antialiasing = IniParser.GetSetting("Graphics", "Antialiasing");
            if (string.IsNullOrEmpty(antialiasing))
                anti_aliasing_box.SelectedIndex = 1;
            else
                anti_aliasing_box.Text = antialiasing;

            string vsync = IniParser.GetSetting("Graphics", "Vsync");
            if (string.IsNullOrEmpty(vsync))
                vertical_sync_box.SelectedIndex = 1;
            else
                vertical_sync_box.Text = vsync;

            string shadows = IniParser.GetSetting("Graphics", "ShadowQuality");
            if (string.IsNullOrEmpty(shadows))
                dynamic_shadows_box.SelectedIndex = 2;
            else
                dynamic_shadows_box.Text = shadows;

            int sound_volume = 0;
            // Clamped to 0..100, the NumericUpDown default range, because assigning Value outside
            // it throws. Missing or non-numeric text gives 100, "150" becomes 100 and "-5" becomes
            // 0.
            if (!int.TryParse(IniParser.GetSetting("Audio", "SoundVolume"), out sound_volume))
                sound_volume = 100;
            else if (sound_volume < 0)
                sound_volume = 0;
            else if (sound_volume > 100)
                sound_volume = 100;
            sound_volume_numeric.Value = sound_volume;

            int music_volume = 0;
            if (!int.TryParse(IniParser.GetSetting("Audio", "MusicVolume"), out music_volume))
                music_volume = 100;
            else if (music_volume < 0)
                music_volume = 0;
            else if (music_volume > 100)
                music_volume = 100;
            music_volume_numeric.Value = music_volume;
        }

        /// <summary>
        /// Indices follow the item order in InitializeComponent: "Run in Window", "MSAA 2x", vsync
        /// "On" and "Medium" shadows, with both volumes at 100.
        /// </summary>
        private void DefaultValues()
        {
            resolution_box.SelectedIndex = 0;
            mode_box.SelectedIndex = 0;
            anti_aliasing_box.SelectedIndex = 1;
            vertical_sync_box.SelectedIndex = 1;
            dynamic_shadows_box.SelectedIndex = 2;
            sound_volume_numeric.Value = 100;
            music_volume_numeric.Value = 100;
        }

        private void SaveConfigurations()
        {
            // The displayed "1920 x 1080" loses its spaces to become "1920x1080", then splits on
            // the first 'x' into "1920" and "1080".
            string[] resolution = resolution_box.Text.Replace(" ", string.Empty).Split(new char[] {'x'}, 2);
            IniParser.AddSetting("Graphics", "Width", resolution[0]);
            IniParser.AddSetting("Graphics", "Height", resolution[1]);
            IniParser.AddSetting("Graphics", "Fullscreen", mode_box.Text);
            IniParser.AddSetting("Graphics", "Antialiasing", anti_aliasing_box.Text);
            IniParser.AddSetting("Graphics", "Vsync", vertical_sync_box.Text);
            IniParser.AddSetting("Graphics", "ShadowQuality", dynamic_shadows_box.Text);

            IniParser.AddSetting("Audio", "SoundVolume", sound_volume_numeric.Value.ToString());
            IniParser.AddSetting("Audio", "MusicVolume", music_volume_numeric.Value.ToString());

            // Saves every entry in the store, so keys read from the file that the form never shows
            // are written back too.
            IniParser.SaveSettings(CONFIG_PATH + FILE_NAME);
        }

        /// <summary>
        /// Application.Exit sits in finally so the launcher closes whether or not the game process
        /// started. A start failure is discarded without a message.
        /// </summary>
        private void StartGame()
        {
            Process game = new Process();
            try
            {
                game.StartInfo.UseShellExecute = false;
                game.StartInfo.FileName = GAME_EXE_PATH;
                game.StartInfo.CreateNoWindow = true;
                game.Start();
            }
            catch (Exception) { }
            finally
            {
                Application.Exit();
            }
        }

        protected override System.Windows.Forms.CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Adds one extended window-style bit to the form's window when it is created.
                cp.ExStyle |= 0x02000000;
                return cp;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Item order in each combo box sets the indices used by DefaultValues and the fallbacks
        /// above. The quit button is also CancelButton, so Esc exits too.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Launcher));
			this.resolution_label = new System.Windows.Forms.Label();
			this.mode_label = new System.Windows.Forms.Label();
			this.resolution_box = new System.Windows.Forms.ComboBox();
			this.mode_box = new System.Windows.Forms.ComboBox();
			this.anti_aliasing_label = new System.Windows.Forms.Label();
			this.vertical_sync_label = new System.Windows.Forms.Label();
			this.anti_aliasing_box = new System.Windows.Forms.ComboBox();
			this.vertical_sync_box = new System.Windows.Forms.ComboBox();
			this.dynamic_shadows_label = new System.Windows.Forms.Label();
			this.dynamic_shadows_box = new System.Windows.Forms.ComboBox();
			this.sound_volume_label = new System.Windows.Forms.Label();
			this.music_volume_label = new System.Windows.Forms.Label();
			this.sound_volume_numeric = new System.Windows.Forms.NumericUpDown();
			this.music_volume_numeric = new System.Windows.Forms.NumericUpDown();
			this.start_game_button = new System.Windows.Forms.Button();
			this.quit_button = new System.Windows.Forms.Button();
			this.version_number_label = new System.Windows.Forms.Label();

            ((System.ComponentModel.ISupportInitialize) (this.sound_volume_numeric)).BeginInit();
            ((System.ComponentModel.ISupportInitialize) (this.music_volume_numeric)).BeginInit();
			this.SuspendLayout();

            this.resolution_label.AutoSize = true;
            this.resolution_label.BackColor = System.Drawing.Color.Transparent;
            this.resolution_label.ForeColor = System.Drawing.Color.White;
            this.resolution_label.Location = new System.Drawing.Point(21, 191);
            this.resolution_label.Name = "resolution_label";
            this.resolution_label.Size = new System.Drawing.Size(60, 13);
            this.resolution_label.TabIndex = 0;
            this.resolution_label.Text = "Resolution:";

            this.mode_label.AutoSize = true;
            this.mode_label.BackColor = System.Drawing.Color.Transparent;
            this.mode_label.ForeColor = System.Drawing.Color.White;
            this.mode_label.Location = new System.Drawing.Point(169, 191);
            this.mode_label.Name = "mode_label";
            this.mode_label.Size = new System.Drawing.Size(37, 13);
            this.mode_label.TabIndex = 1;
            this.mode_label.Text = "Mode:";

            this.resolution_box.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.resolution_box.FormattingEnabled = true;
            this.resolution_box.Location = new System.Drawing.Point(24, 207);
            this.resolution_box.Name = "resolution_box";
            this.resolution_box.Size = new System.Drawing.Size(142, 21);
            this.resolution_box.TabIndex = 2;

            this.mode_box.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.mode_box.FormattingEnabled = true;
            this.mode_box.Items.AddRange(new object[] {
            "Run in Window",
            "Fullscreen"});
            this.mode_box.Location = new System.Drawing.Point(172, 207);
            this.mode_box.Name = "mode_box";
            this.mode_box.Size = new System.Drawing.Size(98, 21);
            this.mode_box.TabIndex = 3;

            this.anti_aliasing_label.AutoSize = true;
            this.anti_aliasing_label.BackColor = System.Drawing.Color.Transparent;
            this.anti_aliasing_label.ForeColor = System.Drawing.Color.White;
            this.anti_aliasing_label.Location = new System.Drawing.Point(21, 235);
            this.anti_aliasing_label.Name = "anti_aliasing_label";
            this.anti_aliasing_label.Size = new System.Drawing.Size(66, 13);
            this.anti_aliasing_label.TabIndex = 4;
            this.anti_aliasing_label.Text = "Anti-aliasing:";

            this.vertical_sync_label.AutoSize = true;
            this.vertical_sync_label.BackColor = System.Drawing.Color.Transparent;
            this.vertical_sync_label.ForeColor = System.Drawing.Color.White;
            this.vertical_sync_label.Location = new System.Drawing.Point(169, 235);
            this.vertical_sync_label.Name = "vertical_sync_label";
            this.vertical_sync_label.Size = new System.Drawing.Size(72, 13);
            this.vertical_sync_label.TabIndex = 5;
            this.vertical_sync_label.Text = "Vertical Sync:";

            this.anti_aliasing_box.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.anti_aliasing_box.FormattingEnabled = true;
            this.anti_aliasing_box.Items.AddRange(new object[] {
            "Off",
            "MSAA 2x",
            "MSAA 4x",
            "MSAA 8x",
            "FXAA"});
            this.anti_aliasing_box.Location = new System.Drawing.Point(24, 251);
            this.anti_aliasing_box.Name = "anti_aliasing_box";
            this.anti_aliasing_box.Size = new System.Drawing.Size(142, 21);
            this.anti_aliasing_box.TabIndex = 6;

            this.vertical_sync_box.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.vertical_sync_box.FormattingEnabled = true;
            this.vertical_sync_box.Items.AddRange(new object[] {
            "Off",
            "On"});
            this.vertical_sync_box.Location = new System.Drawing.Point(172, 251);
            this.vertical_sync_box.Name = "vertical_sync_box";
            this.vertical_sync_box.Size = new System.Drawing.Size(98, 21);
            this.vertical_sync_box.TabIndex = 7;

            this.dynamic_shadows_label.AutoSize = true;
            this.dynamic_shadows_label.BackColor = System.Drawing.Color.Transparent;
            this.dynamic_shadows_label.ForeColor = System.Drawing.Color.White;
            this.dynamic_shadows_label.Location = new System.Drawing.Point(21, 280);
            this.dynamic_shadows_label.Name = "dynamic_shadows_label";
            this.dynamic_shadows_label.Size = new System.Drawing.Size(98, 13);
            this.dynamic_shadows_label.TabIndex = 8;
            this.dynamic_shadows_label.Text = "Dynamic Shadows:";

            this.dynamic_shadows_box.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dynamic_shadows_box.FormattingEnabled = true;
            this.dynamic_shadows_box.Items.AddRange(new object[] {
            "Off",
            "Low",
            "Medium",
            "High",
            "Ultra"});
            this.dynamic_shadows_box.Location = new System.Drawing.Point(24, 296);
            this.dynamic_shadows_box.Name = "dynamic_shadows_box";
            this.dynamic_shadows_box.Size = new System.Drawing.Size(246, 21);
            this.dynamic_shadows_box.TabIndex = 9;

            this.sound_volume_label.AutoSize = true;
            this.sound_volume_label.BackColor = System.Drawing.Color.Transparent;
            this.sound_volume_label.ForeColor = System.Drawing.Color.White;
            this.sound_volume_label.Location = new System.Drawing.Point(21, 325);
            this.sound_volume_label.Name = "sound_volume_label";
            this.sound_volume_label.Size = new System.Drawing.Size(79, 13);
            this.sound_volume_label.TabIndex = 10;
            this.sound_volume_label.Text = "Sound Volume:";

            this.music_volume_label.AutoSize = true;
            this.music_volume_label.BackColor = System.Drawing.Color.Transparent;
            this.music_volume_label.ForeColor = System.Drawing.Color.White;
            this.music_volume_label.Location = new System.Drawing.Point(169, 325);
            this.music_volume_label.Name = "music_volume_label";
            this.music_volume_label.Size = new System.Drawing.Size(76, 13);
            this.music_volume_label.TabIndex = 11;
            this.music_volume_label.Text = "Music Volume:";

            this.sound_volume_numeric.Location = new System.Drawing.Point(24, 341);
            this.sound_volume_numeric.Name = "sound_volume_numeric";
            this.sound_volume_numeric.Size = new System.Drawing.Size(142, 20);
            this.sound_volume_numeric.TabIndex = 12;
            this.sound_volume_numeric.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});

            this.music_volume_numeric.Location = new System.Drawing.Point(172, 341);
            this.music_volume_numeric.Name = "music_volume_numeric";
            this.music_volume_numeric.Size = new System.Drawing.Size(98, 20);
            this.music_volume_numeric.TabIndex = 13;
            this.music_volume_numeric.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});

            this.start_game_button.Location = new System.Drawing.Point(476, 394);
            this.start_game_button.Name = "start_game_button";
            this.start_game_button.Size = new System.Drawing.Size(105, 35);
            this.start_game_button.TabIndex = 14;
            this.start_game_button.Text = "Start Game";
            this.start_game_button.UseVisualStyleBackColor = true;
            this.start_game_button.Click += new System.EventHandler(this.start_game_button_Click);

            this.quit_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.quit_button.Location = new System.Drawing.Point(587, 394);
            this.quit_button.Name = "quit_button";
            this.quit_button.Size = new System.Drawing.Size(105, 35);
            this.quit_button.TabIndex = 15;
            this.quit_button.Text = "Quit";
            this.quit_button.UseVisualStyleBackColor = true;
            this.quit_button.Click += new System.EventHandler(this.quit_button_Click);

            this.version_number_label.AutoSize = true;
            this.version_number_label.BackColor = System.Drawing.Color.Transparent;
            this.version_number_label.ForeColor = System.Drawing.Color.Gray;
            this.version_number_label.Location = new System.Drawing.Point(21, 419);
            this.version_number_label.Name = "version_number_label";
            this.version_number_label.Size = new System.Drawing.Size(31, 13);
            this.version_number_label.TabIndex = 16;
            this.version_number_label.Text = "1.0.0";

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::DralaRioLauncher.Properties.Resources.sj_config_background;
            this.CancelButton = this.quit_button;
            this.ClientSize = new System.Drawing.Size(704, 441);
            this.Controls.Add(this.version_number_label);
            this.Controls.Add(this.quit_button);
            this.Controls.Add(this.start_game_button);
            this.Controls.Add(this.music_volume_numeric);
            this.Controls.Add(this.sound_volume_numeric);
            this.Controls.Add(this.music_volume_label);
            this.Controls.Add(this.sound_volume_label);
            this.Controls.Add(this.dynamic_shadows_box);
            this.Controls.Add(this.dynamic_shadows_label);
            this.Controls.Add(this.vertical_sync_box);
            this.Controls.Add(this.anti_aliasing_box);
            this.Controls.Add(this.vertical_sync_label);
            this.Controls.Add(this.anti_aliasing_label);
            this.Controls.Add(this.mode_box);
            this.Controls.Add(this.resolution_box);
            this.Controls.Add(this.mode_label);
            this.Controls.Add(this.resolution_label);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon) (resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Launcher";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DralaRio Launcher";
            ((System.ComponentModel.ISupportInitialize) (this.sound_volume_numeric)).EndInit();
            ((System.ComponentModel.ISupportInitialize) (this.music_volume_numeric)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

		private void quit_button_Click(object sender, EventArgs e)
		{
			Application.Exit();
		}

		/// <summary>
		/// Saving comes first so the game reads the values just chosen when it starts.
		/// </summary>
		private void start_game_button_Click(object sender, EventArgs e)
		{
            SaveConfigurations();
            StartGame();
		}
	}
}
