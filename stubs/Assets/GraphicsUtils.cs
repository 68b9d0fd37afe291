// Stand-in for Unity PostProcessing's UnityEngine.PostProcessing.GraphicsUtils (the part MaterialFactory calls).
namespace UnityEngine.PostProcessing
{
    public static class GraphicsUtils
    {
        public static void Destroy(Object obj)
        {
            if (obj != null) Object.Destroy(obj);
        }
    }
}
