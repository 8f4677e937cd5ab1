/*
 * DataInitial sets the form's startup state before any instrument is connected. It disables the
 * second and third tabs and presets the communication choices. It creates ten empty program slots,
 * numbered 1 to 10, and fills the matching combo boxes with those numbers. It then styles the
 * grids, the program chart and the four live voltage/current charts. btnConnect_Click later
 * re-enables the tabs and changes the Y-axis label formats to suit the connected model.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;

namespace Program_Software
{
    public partial class Form1 : Form
    {
        private void DataInitial()
        {
            // Both tabs stay locked until a successful connect; btnConnect_Click re-enables them
            // by tab index 1 and 2, which are these same pages.
            EnabledControl(tabMain.TabPages["tabPage2"].Controls, false);
            EnabledControl(tabMain.TabPages["tabPage3"].Controls, false);

            // 控制項預設
            rbUSB.Checked = true;
            // Only this baud rate is offered, and the box is greyed out, so btnConnect_Click
            // always parses "57600" when building the serial connection.
            cmbBaudrate.Text = "57600";
            cmbBaudrate.Enabled = false;
            // 程控位址預設
            cmbAddress.SelectedIndex = 0;
            // 無限次數回圈預設
            cmbLoop.SelectedIndex = 0;

            // 設定下一步嚇執行步驟，第1步以後都加入用。
            cmbNext.Items.Add(0);

            // Each pass adds one program number to all three pickers and creates its setting, so
            // item i in the pickers always has a matching entry with Index i. cmbNext also got 0
            // before the loop, so it holds 0 to 10 (eleven items), while the other two hold 1 to
            // 10.
            for (int i = 1; i <= 10; i++)
            {
                cmbNext.Items.Add(i);
                cmbProgram.Items.Add(i);
                cmbSelectProgram.Items.Add(i);

                // A new slot starts with Repeat 0, NextIndex 0 and no steps, so it uses none of
                // the 150-step budget counted in cmbProgram_SelectedIndexChanged.
                programSettingList.Add(new ProgramSetting()
                {
                    Index = i,
                    Repeat = 0,
                    NextIndex = 0,
                    ValueList = new System.Collections.Generic.List<ProgramValue>()
                });
            }

            // 程式設定可用
            cmbProgram.SelectedIndex = 0;
            // 連動程式設定
            cmbSelectProgram.SelectedIndex = 0;

            // The warning label only appears once a dual-range model is connected, where
            // btnConnect_Click shows it next to the level selector.
            lbWarning.Visible = false;

            // One bold Arial 9 font is shared by the header and row styles of both grids.
            Font fontDestination = new Font("Arial", 9, FontStyle.Bold);
            dgvProgram.ColumnHeadersDefaultCellStyle.Font = fontDestination;
            dgvProgram.RowsDefaultCellStyle.Font = fontDestination;
            dgvOnlineTest.ColumnHeadersDefaultCellStyle.Font = fontDestination;
            dgvOnlineTest.RowsDefaultCellStyle.Font = fontDestination;

            // Chart預設初始化
            programChart.ChartAreas[0].AxisX.Minimum = 0;
            // Starting both axes at zero keeps the plot anchored at the origin however small the
            // first values are.
            programChart.ChartAreas[0].AxisY.Minimum = 0;
            // Program chart Y labels show three decimals, for example 1.5 is shown as 1.500.
            programChart.ChartAreas[0].AxisY.LabelStyle.Format = "{0:0.000}";

            // The four live charts get the same zero minimum on both axes.
            chartVoltCH1.ChartAreas[0].AxisX.Minimum = 0;
            chartVoltCH1.ChartAreas[0].AxisY.Minimum = 0;
            chartVoltCH2.ChartAreas[0].AxisX.Minimum = 0;
            chartVoltCH2.ChartAreas[0].AxisY.Minimum = 0;

            chartCurrCH1.ChartAreas[0].AxisX.Minimum = 0;
            chartCurrCH1.ChartAreas[0].AxisY.Minimum = 0;
            chartCurrCH2.ChartAreas[0].AxisX.Minimum = 0;
            chartCurrCH2.ChartAreas[0].AxisY.Minimum = 0;

            // Grey dashed major grid lines are applied to both axes of every live chart in this
            // block and the next.
            chartVoltCH1.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.Gray;
            chartVoltCH1.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.Gray;
            chartVoltCH2.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.Gray;
            chartVoltCH2.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.Gray;

            chartCurrCH1.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.Gray;
            chartCurrCH1.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.Gray;
            chartCurrCH2.ChartAreas[0].AxisX.MajorGrid.LineColor = Color.Gray;
            chartCurrCH2.ChartAreas[0].AxisY.MajorGrid.LineColor = Color.Gray;

            chartVoltCH1.ChartAreas[0].AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartVoltCH1.ChartAreas[0].AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartVoltCH2.ChartAreas[0].AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartVoltCH2.ChartAreas[0].AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;

            chartCurrCH1.ChartAreas[0].AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartCurrCH1.ChartAreas[0].AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartCurrCH2.ChartAreas[0].AxisX.MajorGrid.LineDashStyle = ChartDashStyle.Dash;
            chartCurrCH2.ChartAreas[0].AxisY.MajorGrid.LineDashStyle = ChartDashStyle.Dash;

            // These are defaults only. On connect, the decimals are rebuilt from the product's
            // VoltPoint and CurrPoint, so a model with 2 voltage decimals gets "{0:0.00}".
            chartVoltCH1.ChartAreas[0].AxisY.LabelStyle.Format = "{0:0.000}";
            chartVoltCH2.ChartAreas[0].AxisY.LabelStyle.Format = "{0:0.000}";
            chartCurrCH1.ChartAreas[0].AxisY.LabelStyle.Format = "{0:0.00000}";
            chartCurrCH2.ChartAreas[0].AxisY.LabelStyle.Format = "{0:0.00000}";

            // Users can place an X cursor and drag a range to zoom; the scroll bar is drawn inside
            // the plot area so it takes no extra space.
            chartVoltCH1.ChartAreas[0].CursorX.IsUserEnabled = true;
            chartVoltCH1.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
            chartVoltCH1.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
            chartVoltCH1.ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = true;

            chartVoltCH2.ChartAreas[0].CursorX.IsUserEnabled = true;
            chartVoltCH2.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
            chartVoltCH2.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
            chartVoltCH2.ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = true;

            chartCurrCH1.ChartAreas[0].CursorX.IsUserEnabled = true;
            chartCurrCH1.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
            chartCurrCH1.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
            chartCurrCH1.ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = true;

            chartCurrCH2.ChartAreas[0].CursorX.IsUserEnabled = true;
            chartCurrCH2.ChartAreas[0].CursorX.IsUserSelectionEnabled = true;
            chartCurrCH2.ChartAreas[0].AxisX.ScaleView.Zoomable = true;
            chartCurrCH2.ChartAreas[0].AxisX.ScrollBar.IsPositionedInside = true;

            // The program chart has two step-line series, red for series 0 and blue for series 1.
            // A step line holds each value flat until the next point, unlike a sloped line.
            programChart.Series[0].ChartType = SeriesChartType.StepLine;
            programChart.Series[1].ChartType = SeriesChartType.StepLine;
            programChart.Series[0].XValueType = ChartValueType.Double;
            programChart.Series[0].YValueType = ChartValueType.Double;
            programChart.Series[1].XValueType = ChartValueType.Double;
            programChart.Series[1].YValueType = ChartValueType.Double;
            programChart.Series[0].Color = Color.Red;
            programChart.Series[1].Color = Color.Blue;
            programChart.Series[0].BorderWidth = 2;
            programChart.Series[1].BorderWidth = 2;

            // The live charts use FastLine, which draws without per-point styling, in lime for
            // voltage and yellow for current.
            chartVoltCH1.Series[0].ChartType = SeriesChartType.FastLine;
            chartVoltCH2.Series[0].ChartType = SeriesChartType.FastLine;
            chartCurrCH1.Series[0].ChartType = SeriesChartType.FastLine;
            chartCurrCH2.Series[0].ChartType = SeriesChartType.FastLine;
            chartVoltCH1.Series[0].XValueType = ChartValueType.Double;
            chartVoltCH2.Series[0].XValueType = ChartValueType.Double;
            chartCurrCH1.Series[0].XValueType = ChartValueType.Double;
            chartCurrCH2.Series[0].XValueType = ChartValueType.Double;
            chartVoltCH1.Series[0].YValueType = ChartValueType.Double;
            chartVoltCH2.Series[0].YValueType = ChartValueType.Double;
            chartCurrCH1.Series[0].YValueType = ChartValueType.Double;
            chartCurrCH2.Series[0].YValueType = ChartValueType.Double;
            chartVoltCH1.Series[0].Color = Color.Lime;
            chartVoltCH2.Series[0].Color = Color.Lime;
            chartCurrCH1.Series[0].Color = Color.Yellow;
            chartCurrCH2.Series[0].Color = Color.Yellow;
            chartVoltCH1.Series[0].BorderWidth = 2;
            chartVoltCH2.Series[0].BorderWidth = 2;
            chartCurrCH1.Series[0].BorderWidth = 2;
            chartCurrCH2.Series[0].BorderWidth = 2;
        }
    }
}
