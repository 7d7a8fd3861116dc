/// <summary>
/// A SkinnedMeshRenderer's materials, handled as HasMaterialObj_Mesh handles a MeshRenderer's.
/// </summary>
public class HasMaterialObj_SkinnedMesh : HasMaterialObj_Mesh
{
}
