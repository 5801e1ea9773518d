/*
 * Edits one AQSettings instance, held in AQConfig, plus a few values on Program.Options. Assigning
 * AQConfig runs Initialize, which fills the general controls from the settings, binds the
 * ProcessorConfigs BindingList to the grid and reshapes its columns. Load requires that assignment
 * and binds the grid again. Most control handlers write their value straight into AQConfig or
 * Program.Options when they fire, and the form keeps no copy to restore on Cancel. The grid's
 * validation and formatting handlers set row and cell ErrorText, and GridViewIsUsable reads those
 * texts back to decide whether OK stays enabled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Text;
using System.Windows.Forms;
using prirenix.Common;
using prirenix.Common.Controls;
using prirenix.Common.Logging;
using prirenix.Common.Options;
using MCnet.COM;


namespace MCAutoQueue
{
	public partial class formSettings : System.Windows.Forms.Form
	{
		/// <summary>
		/// Created by SetupToolTips, which disposes any earlier instance first, so re-running
		/// Initialize after a settings load does not stack tooltips.
		/// </summary>
		System.Windows.Forms.ToolTip tooltipSettings;

		AQSettings _aqConfig = null;
		/// <summary>
		/// The setter ignores null, so once set the settings can't be cleared; every non-null
		/// assignment, including the one in ShowConfigLoadDialog, re-runs Initialize against the
		/// new instance.
		/// </summary>
		internal AQSettings AQConfig
		{
			get { return _aqConfig; }
			set
			{
				if (value != null)
				{
					_aqConfig = value;
					Initialize();
				}
			}
		}
		
		private bool IsInitialized { get; set; }
		
		/// <summary>
		/// Opened by ShowHelpPage through Process.Start.
		/// </summary>
		internal string HelpURL { get { return "http://yabb.jriver.com/interact/index.php?topic=76147"; } }
		
		/// <summary>
		/// While false, checkBoxNoTimeout_CheckedChanged skips its confirmation prompt; Initialize
		/// clears it only around loading the saved value, so a stored true does not ask the user
		/// again.
		/// </summary>
		private bool _enableErrorChecking = true;

		/// <summary>
		/// Builds only the controls; AQConfig must be assigned before the form is shown, because
		/// Load throws otherwise.
		/// </summary>
		public formSettings()
		{
			InitializeComponent();
		}
			
		private void formSettings_Load(object sender, EventArgs e)
		{
			if (AQConfig == null) { throw new InvalidOperationException("You must pass an AQSettings instance to this form before showing it."); }
			// Mono's grid builds its columns again once the form is created, dropping the set-up.
			BindConfiguration(dataGridViewProcessors);
		}
		
		/// <summary>
		/// Order matters: the combo box list must exist before the saved path is put in its text,
		/// and checkBoxNoTimeout must be set while _enableErrorChecking is false.
		/// </summary>
		private void Initialize()
		{
			// Setup Tooltips
			SetupToolTips();
			
			// Setup ErrorProviders
			SetupErrorProvider(errorProviderMain);
			
			// Bind Data
			var playlists = MCCore.GetMCPlaylistNames();
			comboBoxPlaylist.DataSource = playlists;
			
			// Assigned after DataSource so the saved path replaces whatever item the binding
			// selected, even when that path is not among MC's playlist names.
			comboBoxPlaylist.Text = AQConfig.QueuePlaylistPath;
			// Red marks a saved path that isn't in the list returned by GetMCPlaylistNames; the
			// combo box still keeps the text.
			if (!playlists.Contains(comboBoxPlaylist.Text)) { labelPlaylist.ForeColor = Color.Red; }
			
			textBoxFieldToProcess.Text = AQConfig.FieldToProcess;
			
			checkBoxMinProcessors.Checked = AQConfig.MinimizeProcessors;


			// NumericUpDown rejects values outside its 1 to 35790 range with an exception; this
			// assignment raises ValueChanged, which writes nothing back because the values already
			// match.
			numericDefaultTimeout.Value = Program.Options.DefaultTimeout;
			checkBoxAutoSaveConfig.Checked = Program.Options.AutoSaveConfig;
			panelLoggerOptionsControl.Options = Program.Options.LoggerOptions;
			
			// UI
			_enableErrorChecking = false;
			
			// Raises CheckedChanged; with checking off there is no prompt, and because the box now
			// equals AQConfig.DisableProcessorTimeouts nothing is written back.
			checkBoxNoTimeout.Checked = AQConfig.DisableProcessorTimeouts;
			
			_enableErrorChecking = true;
			
			// Bind the DataGridViews
			BindConfiguration(dataGridViewProcessors);
			
			// Update the UI settings:
			ValidateSettings(new CancelEventArgs());
			
			// Called here for its side effects: error icons and copying valid playlist and field
			// values into AQConfig.
			SimpleLogger.Instance.Info("Finished Settings Dialog Initialization.");
		}
		
		private void SetupToolTips()
		{
			if (tooltipSettings != null) { tooltipSettings.Dispose(); }
			tooltipSettings = new ToolTip();
			tooltipSettings.ShowAlways = true;
			// ToolTip derives its initial, reshow and auto-pop delays from this 800 ms value.
			tooltipSettings.AutomaticDelay = 800;
			
			tooltipSettings.SetToolTip(comboBoxPlaylist, "This is the Playlist in Media Center that MCAutoQueue will process." + Environment.NewLine + "Playlists located in Playlist Group hierarchies can be specified using their full path (such as: Utility\\MCAutoQueue).");
			tooltipSettings.SetToolTip(buttonShowInMC, "Open the playlist in Media Center.");
			tooltipSettings.SetToolTip(buttonHelp, "Open the help webpage.");
			
			tooltipSettings.SetToolTip(textBoxFieldToProcess, "This is the field that MCAutoQueue will look at in Media Center to find the relevant processor key.");
			
			tooltipSettings.SetToolTip(buttonAdd, "Add a new processor.");
			tooltipSettings.SetToolTip(buttonRemove, "Remove the current processor row.");
			
			
			tooltipSettings.SetToolTip(checkBoxMinProcessors, "Minimize the Processors while running.");
			
			tooltipSettings.SetToolTip(numericDefaultTimeout, "Specify the default timeout (in minutes) for newly added processors.");
			tooltipSettings.SetToolTip(checkBoxNoTimeout, "This will globally disable the timeouts when the processors run." + Environment.NewLine + "Please note that this can cause a hung script to stop the process queue completely.");
			
			tooltipSettings.SetToolTip(buttonSaveSettings, "Save the current settings to a new file on disk.");
			tooltipSettings.SetToolTip(buttonLoadSettings, "Load saved settings from disk.");
		}
		
		// This initializes the Error Provider Icon Alignments
		private void SetupErrorProvider(ErrorProvider errorProvider)
		{
			// Icons sit to the left because both controls are anchored to the right edge of the
			// group box.
			errorProvider.SetIconAlignment(comboBoxPlaylist, ErrorIconAlignment.MiddleLeft);
			errorProvider.SetIconAlignment(textBoxFieldToProcess, ErrorIconAlignment.MiddleLeft);
		}
		
		private void BindConfiguration(DataGridView gridView)
		{
			// Clearing the source and the columns first lets this run twice, from Initialize and
			// again from Load, without keeping old column set-up or adding a second Browse column.
			gridView.DataSource = null;
             
            gridView.Columns.Clear();

            SimpleLogger.Instance.Info("Binding data view grid to Processors");
            if (AQConfig == null) { throw new InvalidOperationException("Cannot initialize Processors DataGridView: AQSettings instance is null."); }
            if (gridView == null) { throw new ArgumentNullException("gridView"); }
            
            // The grid's columns are generated from ProcessorSetting's public properties, so each
            // name used below must match one of them.
            BindingList<ProcessorSetting> processorConfig = AQConfig.ProcessorConfigs;
            
            SimpleLogger.Instance.Info("Processor Count: " + processorConfig.Count);

            // NOTE: If we don't check for null, then we won't get column headers. If we bind first, however, the datasource will never bind to process changes.
            if (processorConfig != null)
	        {               
	            // Binding the list itself, not a copy, means cell edits write into
	            // AQConfig.ProcessorConfigs and Add or Remove on the list show up as grid rows.
	            gridView.DataSource = AQConfig.ProcessorConfigs;
	
	            // Setup the formatting for the new DataGridView
	            gridView.Columns["DuplicateNameInList"].Visible = false;
	
	            gridView.Columns["Name"].HeaderText = "Processor Key";
	            gridView.Columns["Name"].ToolTipText = "This is the key that you will set in Media Center in order to trigger this processor.";
	            gridView.Columns["Name"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
	            gridView.Columns["Name"].Width = 150;
	
	            gridView.Columns["Command"].HeaderText = "Command To Run";
	            gridView.Columns["Command"].ToolTipText = "MCAutoQueue will run this command on each file in the playlist that matches this processor key." + Environment.NewLine + "This must be an executable that takes the argument provided by the Argument field.";
	            gridView.Columns["Command"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
	            gridView.Columns["Command"].Width = 200;
	
	            gridView.Columns["Argument"].ToolTipText = "MCAutoQueue will normally send the [Filename] tag as the argument to the command run." + Environment.NewLine + "You can enter any argument you'd like in here. Specify fields from MC using the normal [Field Name] notation." + Environment.NewLine + "By default, any fields specified will simply be replaced.  If MC Style is enabled, then MC will process the search.";
	            gridView.Columns["Argument"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
	            gridView.Columns["Argument"].Width = 250;
	            
	            gridView.Columns["MCStyle"].HeaderText = "MC Style" + Environment.NewLine + "Argument";
	            gridView.Columns["MCStyle"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
	            gridView.Columns["MCStyle"].ToolTipText = "Use MC to format the argument (default: OFF)" + Environment.NewLine + "By default, the argument is formatted internally, which handles quoting automatically." + Environment.NewLine + "If enabled, MC formats the argument instead, which allows you to use Expressions, but requires you to" + Environment.NewLine + "add quotes manually where needed";
	            gridView.Columns["MCStyle"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
	            gridView.Columns["MCStyle"].Width = 60;
	            
	            gridView.Columns["UpdateField"].HeaderText = "Update" + Environment.NewLine + "MC";
	            gridView.Columns["UpdateField"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
	            gridView.Columns["UpdateField"].ToolTipText = "Update the Media Center Field when processor completes? (Default: ON)" + Environment.NewLine + "This clears the Field to Process when the processor completes, and " + Environment.NewLine + "sets it to Failed for processors that failed.";
	            gridView.Columns["UpdateField"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
	            gridView.Columns["UpdateField"].Width = 60;
	
	            gridView.Columns["Timeout"].HeaderText = "Timeout" + Environment.NewLine + "(Min)";
	            gridView.Columns["Timeout"].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                gridView.Columns["Timeout"].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
	            gridView.Columns["Timeout"].ToolTipText = "Override the default timeout for this processor.  If not modified, the processor uses the default timeout specified above." + Environment.NewLine + "Valid Range: 0 - 35,790 minutes";
	            gridView.Columns["Timeout"].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
	            gridView.Columns["Timeout"].Width = 70;

                // Fix each column at its current width and give it a minimum width
                for(var x = 0; x < gridView.Columns.Count; x++)
		        {
                    // Reads the width just set above, or the generated width for columns not named
                    // above, and pins it; every column then gets a minimum of 60 pixels.
                    var sizingWidth = gridView.Columns[x].Width;
                    gridView.Columns[x].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;

                    gridView.Columns[x].Width = sizingWidth;
		            gridView.Columns[x].MinimumWidth = 60;
		        }

	            // Add the Browse button unbound column
	            InsertUnboundBrowseColumn();
	            
	            // Set after the loop, which would otherwise reset it to None; Argument then takes
	            // up whatever width the other columns leave.
	            gridView.Columns["Argument"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
		}
		
		/// <summary>
		/// The Browse button column isn't bound to any property; dataGridViewProcessors_CellClick
		/// finds it by its Name and opens the executable picker for that row.
		/// </summary>
		private void InsertUnboundBrowseColumn()
		{
			DataGridViewButtonColumn buttonColumn = new DataGridViewButtonColumn();

			buttonColumn.Name = "Browse";
			buttonColumn.HeaderText = string.Empty;
			buttonColumn.UseColumnTextForButtonValue = true;
			buttonColumn.Width = 23;
			buttonColumn.Resizable = DataGridViewTriState.False;
			buttonColumn.Text = "…";
			buttonColumn.ToolTipText = "Click to browse for a Processor executable to run.";
			buttonColumn.FlatStyle = FlatStyle.System;
			buttonColumn.ReadOnly = true;
            
            // Position 2 puts the button just after the first two generated columns, so it has to
            // be inserted after binding has created them.
            dataGridViewProcessors.Columns.Insert(2, buttonColumn);
		}
		
		// This function "validates" the Playlist and Field inputs, confirming they contain valid data
		private bool ValidateSettings(CancelEventArgs e)
		{
			// Validate the Playlist
			comboBoxPlaylist_Validating(null, e);
		
			// Check for failure
			if (e.Cancel) { return false; }
			
			// Validate the Field to Process
			textBoxFieldToProcess_Validating(null, e);
			
			// Check for failure
			if (e.Cancel) { return false; }
			
			return true;
		}

		private void SaveConfigAs(string filename)
		{
			try
			{
				// SaveSettingsToFile gets the live AQConfig, so unsaved grid and checkbox changes
				// are written too.
				AQSettings.SaveSettingsToFile(AQConfig, filename);
			}
			catch (Exception ex)
			{
				// Only these exception types are logged and reported as non-fatal errors; any
				// other exception is rethrown to the caller.
				if (ex is ArgumentNullException || ex is SecurityException || ex is ArgumentException || ex is UnauthorizedAccessException || ex is PathTooLongException || ex is NotSupportedException || ex is InvalidOperationException)
				{
					StringBuilder error = new StringBuilder();
					error.AppendLine("Unable to save selected aqconfig file: "+filename);
					error.AppendLine("  Error Message: "+ex.Message);

					SimpleLogger.Instance.Error(error.ToString());
					ErrorHandlingControls.ReportNonFatalError(ex, error, Program.AppName+" Error Saving File", 0);
				}
				else { throw; }
			}
		}
		
		// Return value: true if up to date, false if not
		private bool ShowConfigSaveDialog()
		{
			// Becomes true once a file name is chosen and SaveConfigAs has been called, even if
			// SaveConfigAs then reported a save error.
			bool retVal = false;
			SaveFileDialog dlg = new SaveFileDialog();
			
			// With AddExtension and DefaultExt, a name typed without an extension is saved as
			// name.aqconfig.
			dlg.AddExtension = true;
			dlg.CheckPathExists = true;
			dlg.DefaultExt = "aqconfig";
			dlg.Filter = "Config file|*.aqconfig";
			
			if (dlg.ShowDialog() == DialogResult.OK && dlg.FileName != "")
			{
				SaveConfigAs(dlg.FileName);
				retVal = true;
			}
			
			dlg.Dispose();
			
			return retVal;
		}
		
		private void ShowConfigLoadDialog()
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.Filter = "MCAutoQueue config files (*.aqconfig)*.aqconfig|*.aqconfig";
			dlg.Title = "Select a config file to open:";
			
			// If LoadSettingsFromFile returns null, the AQConfig setter ignores it and the current
			// settings stay in place.
			if (dlg.ShowDialog() == DialogResult.OK)
			{
				// Load the settings from the file
				AQConfig = AQSettings.LoadSettingsFromFile(dlg.FileName);
				
				// Disable Auto-Save Config, so it doesn't get overwritten
				checkBoxAutoSaveConfig.Checked = false;
			}

			dlg.Dispose();
		}
		
		// This function adds a new row to the dataGridView:
		private void AddNewProcessorRow(DataGridView dgv)
		{
			// A new ProcessorSetting gets its defaults from its own constructor; only Command is
			// pre-filled here.
			ProcessorSetting newProcessor = new ProcessorSetting();
			
			// Set an example for easier usage:
			newProcessor.Command = "Processors\\EchoTester.exe";
			
			// Add the new Processor
			AQConfig.ProcessorConfigs.Add(newProcessor);

			// The added item is last in the list and its row is last among bound rows; e.g. with 3
			// processors the count becomes 4 and row 3 is selected.
			var newSelectedRow = AQConfig.ProcessorConfigs.Count - 1;
			var newSelectedColumn = 0;
			
			// Highlight the new row's first cell for easier editing
			dgv.Rows[newSelectedRow].Selected = true;
			dgv.Rows[newSelectedRow].Cells[newSelectedColumn].Selected = true;
		}
		
		// This function removes the selected processors from the dataGridView:
		private void RemoveProcessorRow(DataGridView dgv)
		{
			// Each selected cell gets its own confirmation prompt, so selecting two cells of one
			// row asks twice.
			foreach(DataGridViewCell cell in dgv.SelectedCells)
			{
				// The upper bound excludes the grid's new-row placeholder, whose index equals the
				// list count and which has no processor behind it.
				if (cell.Selected && cell.RowIndex >= 0 && cell.RowIndex < AQConfig.ProcessorConfigs.Count)
				{
					var rowIndex = cell.RowIndex;
					var thisProcessor = AQConfig.ProcessorConfigs[rowIndex];
					
					// Generate the message:
					var confirmDeleteMessage = "Are you sure you'd like to remove the Processor: " + thisProcessor.Name + "?";
					
					// Run Message Box:
					DialogResult confirmDeleteResult = MessageBox.Show(confirmDeleteMessage, "Delete Processor?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation);
					
					// Remove if the user selected "Yes"
					if (confirmDeleteResult == DialogResult.Yes)
					{
						// Remove the Processor
						// Mono's grid fails on a current cell left in a removed row
						dgv.CurrentCell = null;
						// Removes by reference, and the grid drops the matching row through the
						// binding.
						AQConfig.ProcessorConfigs.Remove(thisProcessor);
					}
				}
			}
		}

		/// <summary>
		/// Used after a Name edit so duplicate and empty-name flags are redrawn, then OK is
		/// recomputed from the resulting error texts.
		/// </summary>
		private void RefreshSettingsGridView()
		{
			// The list passes each item's changes on to the grid, so the repaint runs CellFormatting
			// again with the current Name and DuplicateNameInList values. (Resetting the list's
			// bindings here, while a cell edit ends, breaks Mono's grid.)
			
			dataGridViewProcessors.Refresh();
            buttonOK.Enabled = GridViewIsUsable();
		}

	    // Use LINQ to detect errors
	    private bool GridViewIsUsable()
	    {
            // Flag the form as invalid if the row indicates an error
	        if (dataGridViewProcessors.Rows.Cast<DataGridViewRow>().Any(row => row.ErrorText.Length > 0))
	        {
	            return false;
	        }

            // Return if none of the cells have an error
            return dataGridViewProcessors.Rows.Cast<DataGridViewRow>()
                                    .SelectMany(row => row.Cells.Cast<DataGridViewCell>(), (row, cell) => cell)
                                    .All(cell => cell.ErrorText.Length <= 0 || cell.ErrorText.Contains("Duplicate Name Detected"));
	    }

        // Validating runs on User Entry. CellEndEdit runs after the value is committed to the BindingList.
        private void dataGridViewProcessors_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only the Name column is checked here; other columns are handled in CellEndEdit or
            // CellFormatting.
            if (dataGridViewProcessors.Columns[e.ColumnIndex].Name == "Name")
            {
                var updatedRow = dataGridViewProcessors.Rows[e.RowIndex];
                // The placeholder row has no bound item, so the null check skips it.
                var updatedProcessor = (ProcessorSetting)updatedRow.DataBoundItem;

                if (updatedProcessor != null)
                {
                    // Judges the name currently held by the bound ProcessorSetting, which is the
                    // value committed before this edit.
                    if (ProcessorNameIsValid(updatedProcessor.Name))
                    {
                        updatedRow.ErrorText = String.Empty;
                        // OK comes back only if no other row or cell error remains.
                        if (GridViewIsUsable())
                        {
                            // If this is the last remaining error flag, then we can enable the form
                            buttonOK.Enabled = true;
                        }
                    }
                    else
                    {
                        updatedRow.ErrorText = "Invalid Processor Name: The name must be unique and not empty.";
                        buttonOK.Enabled = false; // Flag the form as invalid
                    }
                }
            }
        }

        // Validating runs on User Entry. CellEndEdit runs after the value is committed to the BindingList.
		private void dataGridViewProcessors_CellEndEdit(object sender, DataGridViewCellEventArgs e)
		{
		    // Timeout is checked on its formatted text, so the same string the user sees is what
		    // gets parsed.
		    var updatedCell = dataGridViewProcessors.Rows[e.RowIndex].Cells[e.ColumnIndex];
			switch(dataGridViewProcessors.Columns[e.ColumnIndex].Name)
			{				
				case "Timeout":
					
					// E.g. "45" passes and clears the error; "0", "abc" or an empty cell set the
					// error text and disable OK.
					if (ValidateTimeoutEntry(updatedCell.FormattedValue.ToString()))
					{
						// Valid Entry
						updatedCell.ErrorText = String.Empty;
					
					    if (GridViewIsUsable())
					    {
					        buttonOK.Enabled = true;
					    }

					}
					else
					{
                        updatedCell.ErrorText = "Invalid Timeout (Valid: 0 - 35,790 minutes)";
                        buttonOK.Enabled = false; // Flag the form as invalid
					}
						
					break;
				
				// Changes to the name require the list to be refreshed
		        case "Name":
                    // A changed name can create or clear duplicates in other rows, so the whole
                    // grid is repainted, not just this cell.
                    RefreshSettingsGridView ();
		            break;
                
                default:
			        break;
			}
		}

        // Also in other areas:
		private bool ValidateTimeoutEntry(string newValue)
		{
			int results;
			bool isInt = Int32.TryParse(newValue, out results);
			
			if (isInt)
			{
				if (results > 0 && results < 35790)
				{
					return true;
				}
				else { return false; }
			}
			else { return false; }
		}
		
		// Also in other areas:
		private bool ProcessorNameIsValid(string name)
		{
			// Don't allow null or empty strings
			if (String.IsNullOrEmpty(name)) { return false; }
			else { return true; }
		}
		
		/// <summary>
		/// Runs whenever a cell is painted, so error texts and the OK button follow the grid on
		/// every repaint, not only after edits.
		/// </summary>
		private void dataGridViewProcessors_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			
			// Avoid evaluating the header row:
			if (e.ColumnIndex < 0 || e.RowIndex < 0) { return; }
						
			// COLUMN SPECIFIC FORMATTING:
			switch(dataGridViewProcessors.Columns[e.ColumnIndex].Name)
			{
				// Check the Timeout is valid:
				case "Timeout":
					
					// Reads the stored Value rather than the formatted text; a null Value counts
					// as valid and clears the error.
					if (dataGridViewProcessors.Rows[e.RowIndex].Cells["Timeout"].Value != null && !ValidateTimeoutEntry(dataGridViewProcessors.Rows[e.RowIndex].Cells["Timeout"].Value.ToString()))
					{
                        var cell = dataGridViewProcessors.Rows[e.RowIndex].Cells[e.ColumnIndex];
						cell.ErrorText = "Invalid Timeout (Valid: 0 - 35,790 minutes)";
						buttonOK.Enabled = false; // Flag the form as invalid
					}
					else
					{
                        var cell = dataGridViewProcessors.Rows[e.RowIndex].Cells[e.ColumnIndex];
						cell.ErrorText = String.Empty;
					}
					
					break;
					
				case "Name":
					// Null for the placeholder row, which therefore gets no duplicate or
					// empty-name flags.
					var thisProcessorSetting = (ProcessorSetting)dataGridViewProcessors.Rows[e.RowIndex].DataBoundItem;
					
					// Mark the cells as duplicates
					// NOTE: This has to be done before we handle processor names, or we may flag them as invalid or empty
					if (thisProcessorSetting != null && thisProcessorSetting.DuplicateNameInList)
					{
                        var cell = dataGridViewProcessors.Rows[e.RowIndex].Cells[e.ColumnIndex];
						cell.ErrorText = "Duplicate Name Detected: Only the first processor defined with a given name will be used.";
					}
					else
					{
                        var cell = dataGridViewProcessors.Rows[e.RowIndex].Cells[e.ColumnIndex];
						// Only the duplicate warning is cleared here, so any other error text on
						// the Name cell is left in place.
						if (cell.ErrorText.Contains("Duplicate Name Detected"))
						{
                            cell.ErrorText = String.Empty;
						}
					}
					
					if (thisProcessorSetting != null && String.IsNullOrEmpty(thisProcessorSetting.Name))
					{
						// The empty-name error goes on the row, not the cell, which
						// GridViewIsUsable treats as blocking.
						dataGridViewProcessors.Rows[e.RowIndex].ErrorText = "Invalid Processor Name: The name must be unique and not empty.";
					}
					else
					{
						dataGridViewProcessors.Rows[e.RowIndex].ErrorText = String.Empty;
					}
					
					break;
					
				case "Browse":
					if (e.RowIndex >= 0)
					{
                        var cell = dataGridViewProcessors.Rows[e.RowIndex].Cells[e.ColumnIndex];
                        // Button cells get the column's tooltip again for each row.
                        cell.ToolTipText = "Click to browse for a Processor executable to run.";
					}
					
					break;
					
				default:
					break;
			}
			
			// Re-evaluate the overall state of the dialog's state so we can re-enable OK when we're done
			buttonOK.Enabled = GridViewIsUsable();
        }
		
		
		/// <summary>
		/// Uses a fixed MC view path and runs a command on it through MCCore.
		/// </summary>
		private void ShowSelectedPlaylistInMC()
		{
			// Generate the MCAutoQueue folder path:
			const string playlistPath = "Playlists\\MCAutoQueue";
			
			MCCore.Instance.GetViewItem(playlistPath).DoCommand(0);
		}
		
		private void ShowHelpPage()
		{
			// The URL is handed to Process.Start, which opens it through the shell.
			System.Diagnostics.Process.Start(HelpURL);
		}
		
		#region Control Actions
		
		private void buttonOK_Click(object sender, EventArgs e)
		{
			
		}
		
		private void buttonHelp_Click(object sender, EventArgs e)
		{
			ShowHelpPage();
		}
		
		private void buttonAdd_Click(object sender, EventArgs e)
		{
			AddNewProcessorRow(dataGridViewProcessors);
		}
		
		private void buttonRemove_Click(object sender, EventArgs e)
		{
			RemoveProcessorRow(dataGridViewProcessors);
		}
		
		private void buttonShowInMC_Click(object sender, EventArgs e)
		{
			// The prompt defaults to No because playing the playlist replaces what MC is currently
			// playing.
			var confirmPlayInMcMessage = "This will play the files in the selected playlist, and clear your playing now." + Environment.NewLine + Environment.NewLine + "I would like for this to open the view instead, but it doesn't seem possible through the current API.  In the future I will hopefully improve (or disable) this feature." + Environment.NewLine + Environment.NewLine + "Are you sure you'd like to play these files?";
			
			// Confirm Play
			DialogResult confirmPlayInMcResult = MessageBox.Show(confirmPlayInMcMessage, "Confirm play selected playlist?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
			
			if (confirmPlayInMcResult == DialogResult.Yes)
			{
				// Show the selected playlist in MC
				ShowSelectedPlaylistInMC();
			}
		}
		
		private void buttonSaveSettings_Click(object sender, EventArgs e)
		{
			ShowConfigSaveDialog();
		}
		
		private void buttonLoadSettings_Click(object sender, EventArgs e)
		{
			ShowConfigLoadDialog();
		}
		
		#endregion
		#region Control Events
		
		/// <summary>
		/// Three outcomes: new non-empty text is copied into AQConfig; empty text shows an error,
		/// cancels and restores the saved path; unchanged text writes nothing. Afterwards a missing
		/// MC playlist only sets the error icon and does not cancel, so a playlist that doesn't
		/// exist can still be kept.
		/// </summary>
		private void comboBoxPlaylist_Validating(object sender, CancelEventArgs e)
		{
			if (!String.IsNullOrEmpty(comboBoxPlaylist.Text) && comboBoxPlaylist.Text != AQConfig.QueuePlaylistPath)
			{
				AQConfig.QueuePlaylistPath = comboBoxPlaylist.Text;
			}
			else if (String.IsNullOrEmpty(comboBoxPlaylist.Text))
			{
				errorProviderMain.SetError(comboBoxPlaylist, "The Playlist Path cannot be blank.");
				// When raised by the control itself, Cancel keeps focus in the combo box.
				e.Cancel = true;
				comboBoxPlaylist.Text = AQConfig.QueuePlaylistPath;
				return;
			}
			
			// Read after the path may have been updated, so it checks whatever path AQConfig now
			// holds.
			if (AQConfig.QueuePlaylist == null)
			{
				errorProviderMain.SetError(comboBoxPlaylist, "The Playlist Path provided does not exist in Media Center.");
			}
			else
			{
				errorProviderMain.SetError(comboBoxPlaylist, String.Empty);
			}
		}
		
		/// <summary>
		/// Same pattern as the playlist: non-empty and changed is copied in; empty cancels and
		/// refills the saved field only if that is non-empty; unchanged just clears the error icon.
		/// </summary>
		private void textBoxFieldToProcess_Validating(object sender, CancelEventArgs e)
		{
			if (!String.IsNullOrEmpty(textBoxFieldToProcess.Text) && textBoxFieldToProcess.Text != AQConfig.FieldToProcess)
			{
				AQConfig.FieldToProcess = textBoxFieldToProcess.Text;
				errorProviderMain.SetError(textBoxFieldToProcess, string.Empty);
			}
			else if (String.IsNullOrEmpty(textBoxFieldToProcess.Text))
			{
				errorProviderMain.SetError(textBoxFieldToProcess, "The Field to Process cannot be blank.  Original contents were re-filled.");
				e.Cancel = true;
				if (!String.IsNullOrEmpty(AQConfig.FieldToProcess)) { textBoxFieldToProcess.Text = AQConfig.FieldToProcess; }
			}
			else
			{
				errorProviderMain.SetError(textBoxFieldToProcess, string.Empty);
			}
		}
		
		private void checkBoxNoTimeout_CheckedChanged(object sender, EventArgs e)
		{
			// Only turning the option on asks for confirmation, and only once Initialize has
			// finished loading the saved value.
			if (checkBoxNoTimeout.Checked && _enableErrorChecking)
			{
				// Generate the message:
				var confirmNoTimeoutMessage = "Disabling the Processor Timeout is not recommended." + Environment.NewLine
					+ Environment.NewLine + "Enabling this option will allow a single crashed or non-responsive Processor script to lock up or crash MCAutoQueue."
					+ Environment.NewLine + Environment.NewLine + "Are you sure you'd like to enable this setting?";
				
				DialogResult confirmNoTimeoutResult = MessageBox.Show(confirmNoTimeoutMessage, "Confirm enable No Timeout option?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button2);
				
				if (confirmNoTimeoutResult == DialogResult.No)
				{
					// Unchecking re-enters this handler with Checked false, which writes false;
					// when this call resumes the values already match and nothing more is written.
					checkBoxNoTimeout.Checked = false;
				}
			}
			
			if (checkBoxNoTimeout.Checked != AQConfig.DisableProcessorTimeouts)
			{
				AQConfig.DisableProcessorTimeouts = checkBoxNoTimeout.Checked;
			}
		}
		
		private void checkBoxMinProcessors_CheckedChanged(object sender, EventArgs e)
		{
			// Written on every change, with no confirmation.
			AQConfig.MinimizeProcessors = checkBoxMinProcessors.Checked;
		}
		
		private void dataGridViewProcessors_CellClick(object sender, DataGridViewCellEventArgs e)
		{
			// Check if the user is browsing for a new processor
			if (e.RowIndex >= 0 && e.ColumnIndex == dataGridViewProcessors.Columns["Browse"].Index)
			{
				var updatedProcessor = (ProcessorSetting)dataGridViewProcessors.Rows[e.RowIndex].DataBoundItem;

			    // The dialog writes the chosen path straight into the bound ProcessorSetting, so
			    // no cell value is committed through the grid.
			    if (ShowProcessorLoadDialog(updatedProcessor))
			    {
                    // Force the update without committing the value
			        dataGridViewProcessors.InvalidateCell(dataGridViewProcessors.Rows[e.RowIndex].Cells["Command"]);
			    }
			}
		}

        // Show the load dialog and perform no other action. Receipt of the call indicates a change was selected.
		private bool ShowProcessorLoadDialog(ProcessorSetting setting)
		{
		    // A null setting, as for the placeholder row, returns false without showing a dialog.
		    if (setting != null)
		    {
                // Configure the Open File Dialog:
                OpenFileDialog dlg =
                        new OpenFileDialog
                        {
                            InitialDirectory =
                                    Path.GetDirectoryName(
                                        Assembly.GetEntryAssembly().Location) +
                                    "\\Processors\\",
                            Filter = "Executable files|*.bat;*.cmd;*.com;*.exe;*.vb;*.vbs;*.ws;*.wsf",
                            Title = "Select an executable to use for Processor: " + setting.Name
                        };

		        if (dlg.ShowDialog() == DialogResult.OK)
		        {
		            // Only an OK result changes Command and returns true; a cancelled dialog
		            // leaves the setting untouched.
		            setting.Command = dlg.FileName;
		            dlg.Dispose();
                    return true;
		        }
		        dlg.Dispose();
		    }

		    return false;
		}
		
		#endregion


		private void numericDefaultTimeout_ValueChanged(object sender, EventArgs e)
		{
			// Compares the stored int with the control's decimal value, so only a real change
			// marks the options as changed.
			if (Program.Options.DefaultTimeout != numericDefaultTimeout.Value)
			{
				// The cast keeps the whole number, which the control holds because it shows no
				// decimal places.
				Program.Options.DefaultTimeout = (int)numericDefaultTimeout.Value;
				Program.Options.ConfigChanged = true;
			}
		}
		
		private void numericDefaultTimeout_Validating(object sender, CancelEventArgs e)
		{
			// Values outside 1 to 35790 reset to 30 and cancel, keeping focus on the control.
			if (numericDefaultTimeout.Value < 1 || numericDefaultTimeout.Value > 35790)
			{
				numericDefaultTimeout.Value = 30;
				e.Cancel = true;
			}
		}

		private void checkBoxAutoSaveConfig_CheckedChanged(object sender, EventArgs e)
		{
			// Written immediately; ShowConfigLoadDialog clears this box after a load, which passes
			// through here and turns the option off in Program.Options too.
			Program.Options.AutoSaveConfig = checkBoxAutoSaveConfig.Checked;
		}
	}
}
