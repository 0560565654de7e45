// Stand-in for the charting library (System.Windows.Forms.DataVisualization.Charting), whose Mono
// build is an empty shell: the enums that the program uses.
namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType { Column, StackedColumn, Bar, Line, Pie }

    public enum ChartElementType { Nothing, DataPoint, DataPointLabel }

    public enum MarkerStyle { None, Star10 }

    public enum GradientStyle { None, TopBottom }

    public enum ChartDashStyle { Solid, Dash }

    public enum LabelOutsidePlotAreaStyle { Yes, No, Partial }
}
