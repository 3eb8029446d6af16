/*
 * Settings shared by the scripts: touch sensitivity, the fps counter and the mirrored layout, which
 * Miu applies to TCamUI's buttons by pointing them at their left (mirror) or right twins.
 */
using UnityEngine;

public class SVAL : MonoBehaviour
{
    public static float sens = 1f;
    public static bool fpsV;
    public static bool mirror;

    public void Miu()
    {
        TCamUI cam = gameObject.GetComponent<TCamUI>();
        cam.menuB = mirror ? cam.menuBL : cam.menuBR;
        cam.slomoB = mirror ? cam.slomoBL : cam.slomoBR;
        cam.fireB = mirror ? cam.fireBL : cam.fireBR;
        cam.img = mirror ? cam.imgL : cam.imgR;
    }
}
