// Stand-in for the commercial chart control Dundas.Charting.WinControl, which is not served. It
// draws nothing: it keeps the settings, series and points that the code gives it so that they can
// be read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dundas.Charting.WinControl
{
    public enum GradientType { None, LeftRight, TopBottom }

    public enum LegendStyle { Column }

    public enum ChartColorPalette { None, Pastel, SemiTransparent }

    public enum TickMarkStyle { None }

    public enum AxisEnabled { Auto, True }

    public enum ScrollBarButtonStyle { None, SmallScroll }

    public enum ChartDashStyle { NotSet, Solid }

    public enum MarkerStyle { None, Circle }

    public enum ChartValueTypes { Auto, Double }

    public class Chart : Control, ISupportInitialize
    {
        public Chart()
        {
            ChartAreas = new List<ChartArea>();
            Legends = new List<Legend>();
            Series = new SeriesCollection();
            Titles = new List<Title>();
            BorderSkin = new BorderSkin();
        }

        public GradientType BackGradientType { get; set; }
        public BorderSkin BorderSkin { get; private set; }
        public List<ChartArea> ChartAreas { get; private set; }
        public List<Legend> Legends { get; private set; }
        public ChartColorPalette Palette { get; set; }
        public Color[] PaletteCustomColors { get; set; }
        public SeriesCollection Series { get; private set; }
        public List<Title> Titles { get; private set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public class BorderSkin
    {
        public Color PageColor { get; set; }
    }

    public class Title
    {
        public string Name { get; set; }
    }

    public class ChartArea
    {
        public ChartArea()
        {
            AxisX = new Axis();
            AxisY = new Axis();
            AxisX2 = new Axis();
            AxisY2 = new Axis();
            CursorX = new ChartCursor();
        }

        public string Name { get; set; }
        public Axis AxisX { get; private set; }
        public Axis AxisY { get; private set; }
        public Axis AxisX2 { get; private set; }
        public Axis AxisY2 { get; private set; }
        public ChartCursor CursorX { get; private set; }
        public Color BackColor { get; set; }
        public Color BackGradientEndColor { get; set; }
        public GradientType BackGradientType { get; set; }
        public Color BorderColor { get; set; }
        public ChartDashStyle BorderStyle { get; set; }
        public Color ShadowColor { get; set; }
    }

    public class ChartCursor
    {
        public Color SelectionColor { get; set; }
        public bool UserEnabled { get; set; }
        public bool UserSelection { get; set; }
    }

    public class Axis
    {
        public Axis()
        {
            MajorTickMark = new TickMark();
            MinorTickMark = new TickMark();
            MajorGrid = new Grid();
            LabelStyle = new LabelStyle();
            ScrollBar = new AxisScrollBar();
            View = new AxisDataView();
        }

        public AxisEnabled Enabled { get; set; }
        public string Title { get; set; }
        public bool Margin { get; set; }
        public bool LabelsAutoFit { get; set; }
        public Color LineColor { get; set; }
        public TickMark MajorTickMark { get; private set; }
        public TickMark MinorTickMark { get; private set; }
        public Grid MajorGrid { get; private set; }
        public LabelStyle LabelStyle { get; private set; }
        public AxisScrollBar ScrollBar { get; private set; }
        public AxisDataView View { get; private set; }
    }

    public class TickMark
    {
        public bool Enabled { get; set; }
        public TickMarkStyle Style { get; set; }
    }

    public class Grid
    {
        public bool Enabled { get; set; }
        public Color LineColor { get; set; }
    }

    public class LabelStyle
    {
        public bool Enabled { get; set; }
        public Font Font { get; set; }
    }

    public class AxisScrollBar
    {
        public ScrollBarButtonStyle Buttons { get; set; }
        public Color BackColor { get; set; }
        public Color ButtonColor { get; set; }
        public Color LineColor { get; set; }
    }

    public class AxisDataView
    {
        public bool Zoomable { get; set; }

        public void Scroll(DateTime position)
        {
            // Nothing is drawn, so there is no view to move.
        }
    }

    public class Legend
    {
        public Legend()
        {
            CustomItems = new List<LegendItem>();
        }

        public string Name { get; set; }
        public StringAlignment Alignment { get; set; }
        public Color BorderColor { get; set; }
        public LegendStyle LegendStyle { get; set; }
        public int ShadowOffset { get; set; }
        public List<LegendItem> CustomItems { get; private set; }
    }

    public class LegendItem
    {
        public string Name { get; set; }
        public Color Color { get; set; }
        public int ShadowOffset { get; set; }
    }

    public class SeriesCollection : List<Series>
    {
        public Series Add(string name)
        {
            var series = new Series();
            series.Name = name;
            Add(series);
            return series;
        }
    }

    public class Series
    {
        private readonly Dictionary<string, string> customAttributes = new Dictionary<string, string>();

        public Series()
        {
            Points = new DataPointCollection();
        }

        /// <summary>
        /// In this stub the indexer and the CustomAttributes string are kept apart, so a value set
        /// through one is not seen through the other. In the Dundas chart both reach the same
        /// name=value attributes.
        /// </summary>
        public string this[string name]
        {
            get { return customAttributes[name]; }
            set { customAttributes[name] = value; }
        }

        public string Name { get; set; }
        public string ChartType { get; set; }
        public string CustomAttributes { get; set; }
        public string LabelFormat { get; set; }
        public bool ShowLabelAsValue { get; set; }
        public bool ShowInLegend { get; set; }
        public Color Color { get; set; }
        public Color BorderColor { get; set; }
        public int BorderWidth { get; set; }
        public int ShadowOffset { get; set; }
        public Color[] PaletteCustomColors { get; set; }
        public ChartValueTypes XValueType { get; set; }
        public ChartValueTypes YValueType { get; set; }
        public MarkerStyle MarkerStyle { get; set; }
        public int MarkerSize { get; set; }
        public int MarkerBorderWidth { get; set; }
        public DataPointCollection Points { get; private set; }
    }

    public class DataPointCollection : List<DataPoint>
    {
        /// <summary>
        /// Replaces the points with one point per x value, paired in order with the y values; a
        /// null y value makes an empty point.
        /// </summary>
        public void DataBindXY(IEnumerable xValues, IEnumerable yValues)
        {
            Clear();
            IEnumerator y = yValues.GetEnumerator();
            foreach (object x in xValues)
            {
                y.MoveNext();
                var point = new DataPoint();
                point.XValue = x;
                point.Empty = y.Current == null;
                point.YValues = new double[] { point.Empty ? 0 : Convert.ToDouble(y.Current) };
                point.ShowInLegend = true;
                Add(point);
            }
        }
    }

    public class DataPoint
    {
        public object XValue { get; set; }
        public double[] YValues { get; set; }
        public bool Empty { get; set; }
        public bool ShowInLegend { get; set; }
    }
}
