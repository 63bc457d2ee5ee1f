/*
 * Declares the option enums for mesh combining and baking: lightmap handling, log verbosity,
 * output target, packing algorithm, validation depth, which objects to accept and renderer type.
 * It also declares a delegate that reports a message with a progress value.
 */
namespace DigitalOpus.MB.Core
{
	public enum MB2_LightmapOptions
	{
		preserve_current_lightmapping = 0,
		ignore_UV2 = 1,
		copy_UV2_unchanged = 2,
		generate_new_UV2_layout = 3,
	}

	public enum MB2_LogLevel
	{
		none = 0,
		error = 1,
		warn = 2,
		info = 3,
		debug = 4,
		trace = 5,
	}

	public enum MB2_OutputOptions
	{
		bakeIntoSceneObject = 0,
		bakeMeshAssetsInPlace = 1,
		bakeIntoPrefab = 2,
	}

	public enum MB2_PackingAlgorithmEnum
	{
		UnitysPackTextures = 0,
		MeshBakerTexturePacker = 1,
	}

	public enum MB2_ValidationLevel
	{
		none = 0,
		quick = 1,
		robust = 2,
	}

	public enum MB_ObjsToCombineTypes
	{
		prefabOnly = 0,
		sceneObjOnly = 1,
		dontCare = 2,
	}

	/// <summary>
	/// This enum is numbered differently from MB2_OutputOptions, so bakeIntoPrefab is 0 here but 2
	/// there.
	/// </summary>
	public enum MB_OutputOptions
	{
		bakeIntoPrefab = 0,
		bakeMeshsInPlace = 1,
		bakeTextureAtlasesOnly = 2,
		bakeIntoSceneObject = 3,
	}

	public enum MB_RenderType
	{
		meshRenderer = 0,
		skinnedMeshRenderer = 1,
	}

	public delegate void ProgressUpdateDelegate(string msg, float progress);
}
