// Stand-in for OLDTVTube, the "old TV tube" camera image effect. It is a renderer effect and
// draws nothing here: a FilterBehavior that holds the reflection texture CameraReflex gives it.
using UnityEngine;

public class OLDTVTube : FilterBehavior
{
	public Texture reflex;
}
