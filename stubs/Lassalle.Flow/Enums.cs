// Stands in for the outside library Lassalle AddFlow (Lassalle.Flow.dll): the enumerations its callers use.
namespace Lassalle.Flow
{
    /// <summary>Node outline. Stored as an int by callers, so the order stays fixed; 31 is a plain rectangle.</summary>
    public enum ShapeStyle
    {
        AlternateProcess, Card, Collate, Connector, Data, Decision, Delay, DirectAccessStorage, Display,
        Document, Ellipse, Extract, InternalStorage, MagneticDisk, ManualInput, ManualOperation, Merge,
        MultiDocument, OffPageConnection, Or, PredefinedProcess, Preparation, Process, ProcessIso9000,
        PunchedTape, SequentialAccessStorage, Sort, StoredData, SummingJunction, Termination, Transport,
        Rectangle, Rect, RoundRect, Losange, Triangle, TriangleRectangle, Hexagon, Octogon, Pentagon,
        Trapezoid, HalfEllipse, RectEdgeBump, RectEdgeEtched, RectEdgeRaised, RectEdgeSunken, OrGate, Custom
    }

    public enum ShapeOrientation { so_0, so_90, so_180, so_270 }

    /// <summary>How a link runs between its two nodes (3 = horizontal then vertical).</summary>
    public enum LineStyle { Polyline, Bezier, Spline, HV, VH, HVH, VHV, Database, StyleDash, StyleCuspate }

    public enum ArrowStyle { None, Arrow, Triangle, Closed, Fill, Line, Simple, Angular }

    public enum ArrowSize { Small, Medium, Large, Big }

    public enum ArrowAngle { None, _0, deg15, deg30, deg45 }

    /// <summary>Where a node's text sits (6 = left, middle).</summary>
    public enum Alignment
    {
        CenterTOP, CenterMIDDLE, CenterBOTTOM, RightJustifyTOP, RightJustifyMIDDLE, RightJustifyBOTTOM,
        LeftJustifyMIDDLE, LeftJustifyTOP, LeftJustifyBOTTOM
    }
}
