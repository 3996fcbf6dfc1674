/*
 * Passes each rendered camera image through shaderMaterial as a post effect, or copies it
 * unchanged when no material is set, including in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class toonCameraEffect : MonoBehaviour
{
    public Material shaderMaterial;

    void OnRenderImage(RenderTexture src, RenderTexture dest)
    {
        if (shaderMaterial == null)
        {
            Graphics.Blit(src, dest);
            return;
        }

        Graphics.Blit(src, dest, shaderMaterial);
    }
}
