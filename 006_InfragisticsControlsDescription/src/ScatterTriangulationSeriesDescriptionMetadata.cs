/*
 * Builds, once per process, a table that maps each ScatterTriangulationSeries property name to a
 * type-descriptor string, and hands it to a TypeDescriptionContext. Register calls EnsureMetadata,
 * which fills a new dictionary with the SeriesDescription entries and then this series' own. On
 * that first call it also registers the triangulation status event-args metadata.
 */
using System.Collections.Generic;



namespace Infragistics.Controls.Description
{
    public class ScatterTriangulationSeriesDescriptionMetadata
    {
        private static Dictionary<string, string> _metadata;

        private static void EnsureMetadata(TypeDescriptionContext context)
        {
            if (_metadata == null)
            {
                _metadata = new Dictionary<string, string>();
                FillMetadata(context, _metadata);
                // This sits inside the null check, so it runs only with the first caller's
                // context; later Register calls reuse the cached table and skip it.
                TriangulationStatusEventArgsDescriptionMetadata.Register(context);
            }
        }

        internal static void FillMetadata(TypeDescriptionContext context, Dictionary<string,  string> metadata)
        {
            // Base entries go in first, so any key assigned below replaces an inherited entry of
            // the same name.
            SeriesDescriptionMetadata.FillMetadata(context, metadata);
            metadata["XMemberPath"] = "String";
            metadata["YMemberPath"] = "String";
            metadata["XAxisRef"] = "(w:XAxis,wf:XAxis)DataRef::object";
            metadata["YAxisRef"] = "(w:YAxis,wf:YAxis)DataRef::object";
            metadata["TrianglesSourceRef"] = "(w:TrianglesSource,wf:TrianglesSource)DataRef::object";
            metadata["TriangleVertexMemberPath1"] = "String";
            metadata["TriangleVertexMemberPath2"] = "String";
            metadata["TriangleVertexMemberPath3"] = "String";
            metadata["TriangulationStatusChangedRef"] = "EventRef::triangulationStatusChanged";
        }

        public static void Register(TypeDescriptionContext context)
        {
            EnsureMetadata(context);

            // Only the table is registered, with no description constructor, because the described
            // class is abstract.
            context.Register("ScatterTriangulationSeries", _metadata);
        }
    }
}
