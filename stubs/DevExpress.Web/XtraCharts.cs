// Stand-in for the DevExpress.Web library, written from this program's callers: the web chart
// as a plain stand-in. It binds its series from DataSource/DataSourceID (or takes points added
// in code), raises the custom-draw events, and renders each series as a table of points.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace DevExpress.Utils
{
    /// <summary>
    /// Only True is declared here; the DevExpress enum also has False and Default.
    /// </summary>
    public enum DefaultBoolean { True }
}

namespace DevExpress.XtraCharts
{
    public enum ViewType { Bar, Pie, Pie3D }
    public enum ScaleType { Qualitative, Numerical }
    public enum PointView { Argument }
    public enum SeriesPointKey { Argument }
    public enum FillMode { Solid }
    public enum FillMode3D { Solid }
    public enum PieSeriesLabelPosition { Inside }

    public delegate void CustomDrawSeriesPointEventHandler(object sender, CustomDrawSeriesPointEventArgs e);
    public delegate void CustomDrawSeriesEventHandler(object sender, CustomDrawSeriesEventArgs e);
    public delegate void HotTrackEventHandler(object sender, HotTrackEventArgs e);

    public class FillStyle2D { public FillMode FillMode { get; set; } }
    public class FillStyle3D { public FillMode3D FillMode { get; set; } }

    public class DrawOptions { public Color Color { get; set; } }
    public class PieDrawOptions : DrawOptions { public FillStyle2D FillStyle { get; } = new FillStyle2D(); }
    public class Pie3DDrawOptions : DrawOptions { public FillStyle3D FillStyle { get; } = new FillStyle3D(); }

    public class SeriesLabelBase
    {
        public bool Visible { get; set; }
        public FillStyle2D FillStyle { get; } = new FillStyle2D();
    }

    public class PieSeriesLabel : SeriesLabelBase { public PieSeriesLabelPosition Position { get; set; } }

    public class PointOptions
    {
        public PointView PointView { get; set; }
        public string Pattern { get; set; }
    }

    public class SeriesPoint
    {
        public SeriesPoint(string argument, object value)
        {
            Argument = argument;
            Value = value;
        }

        public string Argument { get; private set; }
        internal object Value { get; private set; }
    }

    public class SeriesPointCollection : List<SeriesPoint> { }

    public class ExplodedSeriesPointCollection : List<SeriesPoint>
    {
        public void ToggleExplodedState(SeriesPoint point)
        {
            if (!Remove(point)) Add(point);
        }
    }

    public abstract class SeriesViewBase
    {
        internal virtual DrawOptions CreateDrawOptions() { return new DrawOptions(); }
        internal virtual SeriesLabelBase CreateLabel() { return new SeriesLabelBase(); }
    }

    public class BarSeriesView : SeriesViewBase
    {
        public double BarWidth { get; set; }
        public bool ColorEach { get; set; }
    }

    public abstract class PieSeriesViewBase : SeriesViewBase
    {
        public ExplodedSeriesPointCollection ExplodedPoints { get; } = new ExplodedSeriesPointCollection();
        internal override SeriesLabelBase CreateLabel() { return new PieSeriesLabel(); }
    }

    public class PieSeriesView : PieSeriesViewBase
    {
        internal override DrawOptions CreateDrawOptions() { return new PieDrawOptions(); }
    }

    public class Pie3DSeriesView : PieSeriesViewBase
    {
        internal override DrawOptions CreateDrawOptions() { return new Pie3DDrawOptions(); }
    }

    public class Series
    {
        ViewType viewType;

        public Series() : this("", ViewType.Bar) { }

        public Series(string name, ViewType viewType)
        {
            Name = name;
            ViewType = viewType;
        }

        public string Name { get; set; }
        public string ArgumentDataMember { get; set; }
        public string ValueDataMember { get; set; }
        public object DataSource { get; set; }
        public ScaleType ArgumentScaleType { get; set; }
        public ScaleType ValueScaleType { get; set; }
        public DevExpress.Utils.DefaultBoolean LabelsVisibility { get; set; }
        public SeriesPointKey SeriesPointsSortingKey { get; set; }
        public SeriesViewBase View { get; private set; }
        public SeriesLabelBase Label { get; private set; }
        public SeriesPointCollection Points { get; } = new SeriesPointCollection();
        public PointOptions PointOptions { get; } = new PointOptions();

        public ViewType ViewType
        {
            get { return viewType; }
            set
            {
                viewType = value;
                View = value == ViewType.Pie ? new PieSeriesView() : value == ViewType.Pie3D ? (SeriesViewBase)new Pie3DSeriesView() : new BarSeriesView();
                Label = View.CreateLabel();
            }
        }
    }

    public class SeriesCollection : List<Series> { }

    public class Legend { public bool Visible { get; set; } = true; }

    public class CustomDrawSeriesEventArgs : EventArgs
    {
        internal CustomDrawSeriesEventArgs() { }
    }

    public class CustomDrawSeriesPointEventArgs : EventArgs
    {
        internal CustomDrawSeriesPointEventArgs(Series series, SeriesPoint point)
        {
            Series = series;
            SeriesPoint = point;
            SeriesDrawOptions = series.View.CreateDrawOptions();
            LegendDrawOptions = new DrawOptions();
        }

        public Series Series { get; private set; }
        public SeriesPoint SeriesPoint { get; private set; }
        public DrawOptions SeriesDrawOptions { get; private set; }
        public DrawOptions LegendDrawOptions { get; private set; }
    }

    public class HotTrackEventArgs : EventArgs
    {
        internal HotTrackEventArgs() { }

        public object Object { get; private set; }
        public object AdditionalObject { get; private set; }
        public bool Cancel { get; set; }
    }
}

namespace DevExpress.XtraCharts.Web
{
    [ParseChildren(true), PersistChildren(false)]
    public class WebChartControl : DataBoundControl
    {
        readonly SeriesCollection series = new SeriesCollection();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public SeriesCollection Series { get { return series; } }

        public Legend Legend { get; } = new Legend();

        public event CustomDrawSeriesPointEventHandler CustomDrawSeriesPoint;
        public event CustomDrawSeriesEventHandler CustomDrawSeries;
#pragma warning disable 67
        public event HotTrackEventHandler ObjectSelected;
#pragma warning restore 67

        protected override HtmlTextWriterTag TagKey { get { return HtmlTextWriterTag.Div; } }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (DataSourceID.Length > 0) RequiresDataBinding = true;
        }

        protected override void PerformDataBinding(IEnumerable data)
        {
            base.PerformDataBinding(data);
            if (data == null) return;
            foreach (Series s in series)
            {
                // Series.DataSource is ignored: every series binds only to the control's data,
                // while in DevExpress a series with its own DataSource binds to that instead.
                if (string.IsNullOrEmpty(s.ArgumentDataMember) || string.IsNullOrEmpty(s.ValueDataMember)) continue;
                s.Points.Clear();
                foreach (object row in data)
                    s.Points.Add(new SeriesPoint(Convert.ToString(DataBinder.GetPropertyValue(row, s.ArgumentDataMember)), DataBinder.GetPropertyValue(row, s.ValueDataMember)));
            }
        }

        /// <summary>
        /// Each series comes out as an HTML table of color swatch, argument and value, where the
        /// DevExpress chart renders a drawn chart image; labels, the legend, exploded points and
        /// the point sorting key have no effect on this output.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (Series s in series)
            {
                if (CustomDrawSeries != null) CustomDrawSeries(this, new CustomDrawSeriesEventArgs());
                writer.Write("<table class=\"dxchart\"><caption>" + HttpUtility.HtmlEncode(s.Name) + "</caption>");
                foreach (SeriesPoint point in s.Points)
                {
                    CustomDrawSeriesPointEventArgs e = new CustomDrawSeriesPointEventArgs(s, point);
                    if (CustomDrawSeriesPoint != null) CustomDrawSeriesPoint(this, e);
                    string color = e.SeriesDrawOptions.Color.IsEmpty ? "" : " style=\"background:" + ColorTranslator.ToHtml(e.SeriesDrawOptions.Color) + "\"";
                    writer.Write("<tr><td" + color + ">&nbsp;&nbsp;</td><td>" + HttpUtility.HtmlEncode(point.Argument) + "</td><td>"
                        + HttpUtility.HtmlEncode(Convert.ToString(point.Value)) + "</td></tr>");
                }
                writer.Write("</table>");
            }
        }
    }
}
