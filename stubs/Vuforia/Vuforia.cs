// Stand-in for the Vuforia namespace: GlassesInfo.cs imports it and uses nothing of it.
namespace Vuforia { }
