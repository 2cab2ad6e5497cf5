// Stand-in for plug-in namespaces the scripts import but never use (MovementEffects, GameAnalytics, Spine, a GMG puzzle SDK): one internal marker type each, since an empty namespace does not reach another assembly.
namespace MovementEffects { class Marker { } }
namespace GameAnalyticsSDK { class Marker { } }
namespace Spine.Unity { class Marker { } }
namespace com.google.dos.dot.gmg.puzzle { class Marker { } }
