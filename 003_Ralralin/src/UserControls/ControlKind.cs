/*
 * Lists hostable control kinds from video 0 to Normal 22. Graph, OrthogonalViewer and FooTscanCtrl
 * alias graph, coordinatesViewer and footscan, while Undefined and Unknown are both -1.
 */
namespace Ralralin.UserControls
{
    public enum ControlKind
    {
        video, videoMixer, simpleGraph, graph, timeEvents,
        view3D, footscan, GaitReport,               // added 11/5/2013
        videoCapturers, genICamCapturers,    // added 9/10/2015
        oscilloYt, oscilloYX, view3DRT, staticVideoMeasures, coordinatesViewer, EmptyHostableCtrl,
        Gauge, TimeEventManagerAndVideoPlayer, TimeEventInDocumentTabs, Image, GraphDefaultLayout, kind_sagittal, Normal,
        Graph = graph, OrthogonalViewer = coordinatesViewer, FooTscanCtrl = footscan,
        Undefined = -1, Unknown = Undefined
    }

}
