/*
 * Base for camera image effects. Start turns the component off when the platform lacks image
 * effects or the shader is missing or unsupported. The material is built from the shader on first
 * use and destroyed on disable.
 */
using UnityEngine;

[RequireComponent(typeof (Camera)), AddComponentMenu("")]
public class FilterBehavior : MonoBehaviour
{
	public Shader shader;
	
	private Material _Material;
 
	
	protected virtual void Start()
	{	
		if(!SystemInfo.supportsImageEffects)
		{
			enabled = false;
			return;
		}
		if(!shader || !shader.isSupported)
			enabled = false;
		
	}	
	
	protected Material material
	{
		get
		{
			if(_Material == null)
			{
				_Material = new Material(shader);
				_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return _Material;
		}
	}
	
	protected virtual void OnDisable()
	{
		if(_Material)
		{
			DestroyImmediate(_Material);
		}
	}
}
