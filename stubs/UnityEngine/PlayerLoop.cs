// Stand-in for the engine's player loop, called by the host (the example or a test): Frame runs
// one frame, EndScene destroys every object of the scene as loading another scene does.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        public static void Frame()
        {
            Input.next_frame();
            Time.time += Time.deltaTime;
            foreach (Component c in live())
                if (!c.started && !c.destroyed && c.gameObject.activeInHierarchy && c.is_enabled)
                {
                    c.started = true;
                    Messages.send(c, "Start", null);
                }
            UIEvents.process();
            foreach (Component c in live())
                if (c.started && !c.destroyed && c.gameObject.activeInHierarchy && c.is_enabled)
                    Messages.send(c, "Update", null);
        }

        public static void EndScene()
        {
            foreach (GameObject go in GameObject.scene.ToArray())
                if (go.transform.parent == null) go.destroy_tree();
            GameObject.scene.Clear();
            Input.clear();
        }

        static List<Component> live()
        {
            List<Component> list = new List<Component>();
            foreach (GameObject go in GameObject.scene.ToArray())
                if (go.in_scene && go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Behaviour) list.Add(c);
            return list;
        }
    }
}
