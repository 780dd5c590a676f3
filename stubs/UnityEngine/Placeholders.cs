// Stand-in for Unity's scene and prefab files: builds the objects the code looks up, and fills placeholder components.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
    static class Placeholders
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>A game or stand-in type by its name, found in the loaded assemblies (and the ones they reference).</summary>
        internal static Type TypeNamed(string name)
        {
            if (types.TryGetValue(name, out var found)) return found;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies().ToList();
            found = Search(assemblies, name);
            if (found == null)
            {
                foreach (var a in assemblies.ToArray())
                    foreach (var r in a.GetReferencedAssemblies())
                        try { if (!assemblies.Any(x => x.FullName == r.FullName)) assemblies.Add(Assembly.Load(r)); } catch (Exception) { }
                found = Search(assemblies, name);
            }
            return types[name] = found;
        }

        static Type Search(IEnumerable<Assembly> assemblies, string name)
        {
            foreach (var a in assemblies)
            {
                Type[] all;
                try { all = a.GetTypes(); } catch (ReflectionTypeLoadException e) { all = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in all) if (t.Name == name && typeof(Component).IsAssignableFrom(t)) return t;
            }
            return null;
        }

        /// <summary>Builds the scene: the main scene's objects that the code looks up.</summary>
        internal static void BuildScene(string scene)
        {
            // The scene argument is ignored, so every scene name gives these same seven objects,
            // whereas Unity loads the objects saved in the scene it is given.
            var objects = new List<GameObject>
            {
                Make("AppState", "eAppState"),
                Make("Loading", "rLoading"),
                Make("LowerLayer"),
                Make("MediumLayer"),
                Make("TopLayer"),
                Make("PhotonView", "cPhoton", "cPhotonPlayer", "PhotonView", "rNetwork"),
                Make("Main Camera", "Camera"),
            };
            objects[5].tag = "PhotonView";
            objects[6].tag = "MainCamera";
            // Every scene object is active before the first Awake, as when Unity loads a scene.
            foreach (var go in objects) go.activeSelfQuietly = true;
            foreach (var go in objects) GameObject.Propagate(go, true);
        }

        /// <summary>An inactive placeholder object holding the named components.</summary>
        static GameObject Make(string name, params string[] parts)
        {
            var go = new GameObject(name) { placeholder = true };
            go.SetActive(false);
            AddParts(go, parts);
            return go;
        }

        /// <summary>The placeholder prefab of that name: an asset that Instantiate copies.</summary>
        internal static GameObject Prefab(string name)
        {
            if (prefabs.TryGetValue(name, out var prefab) && prefab != null) return prefab;
            prefab = new GameObject(name) { placeholder = true };
            prefab.MakeAsset();
            if (Shapes.table.TryGetValue(name, out var shape)) AddParts(prefab, shape.parts);
            return prefabs[name] = prefab;
        }

        /// <summary>Adds components given as "Type" or "Type field=Value" (a field or property; a blank asset of that name for an asset field), and children given as "N*Type", separated by commas.</summary>
        static Component AddParts(GameObject go, params string[] parts)
        {
            Component first = null;
            foreach (var part in parts.Where(p => p != null).SelectMany(p => p.Split(',')))
            {
                var words = part.Trim().Split(' ');
                var star = words[0].IndexOf('*');
                if (star > 0)
                {
                    var typeName = words[0].Substring(star + 1);
                    for (int i = 0; i < int.Parse(words[0].Substring(0, star)); i++) AddParts(Child(go, typeName + i), typeName);
                    continue;
                }
                var type = TypeNamed(words[0]);
                if (type == null) continue;
                var c = go.components.FirstOrDefault(x => x.GetType() == type) ?? go.AddComponent(type);
                foreach (var setting in words.Skip(1))
                {
                    var kv = setting.Split('=');
                    var prop = type.GetProperty(kv[0]);
                    if (prop != null) { prop.SetValue(c, Convert.ChangeType(kv[1], prop.PropertyType)); continue; }
                    var f = type.GetField(kv[0]);
                    f.SetValue(c, f.FieldType.IsEnum ? Enum.Parse(f.FieldType, kv[1]) : typeof(Object).IsAssignableFrom(f.FieldType) ? Blank(f.FieldType, kv[1]) : Convert.ChangeType(kv[1], f.FieldType));
                }
                first = first ?? c;
            }
            return first;
        }

        internal static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name) { placeholder = true, layer = parent.layer };
            child.transform.SetParent(parent.transform, false);
            return child;
        }

        /// <summary>A placeholder's answer to GetComponent for a component it lacks: the component, added.</summary>
        internal static Component Answer(GameObject go, Type type)
        {
            // On a placeholder, GetComponent for a missing non-abstract component type adds that
            // component and returns it, whereas Unity's GetComponent returns null when the object
            // has no such component.
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type) || go.destroyed) return null;
            return go.AddComponent(type);
        }

        /// <summary>Fills the empty Unity-object fields of a script added to a placeholder, as a prefab would have them.</summary>
        internal static void Fill(Component c)
        {
            // Unassigned serialized Unity-object fields and empty arrays or lists of them are
            // filled with new children, components or blank assets here, whereas in Unity such a
            // field stays null and such a collection stays empty.
            var type = c.GetType();
            if (IsEngine(type) || Depth(c.transform) > 12) return;
            if (type.Name == "rWordsBoard") Board(c);
            var fields = new List<FieldInfo>();
            for (var t = type; t != null && !IsEngine(t); t = t.BaseType)
                fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !Cloner.NotKept(f) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Cloner.Serialized(f.FieldType)));
            var done = new HashSet<FieldInfo>();
            foreach (var f in fields) FillField(c, f, fields, done);
        }

        static void FillField(Component c, FieldInfo f, List<FieldInfo> fields, HashSet<FieldInfo> done)
        {
            if (!done.Add(f)) return;
            Shapes.table.TryGetValue(f.DeclaringType.Name + "." + f.Name, out var shape);
            shape = shape ?? new Shape();
            var value = f.GetValue(c);
            var ft = f.FieldType;
            var element = ft.IsArray ? ft.GetElementType() : ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>) ? ft.GetGenericArguments()[0] : null;
            if (ft == typeof(string)) { if (value == null) f.SetValue(c, ""); return; }
            if (value is Object || element != null && value != null && ((ICollection)value).Count > 0) return;
            if (!typeof(Object).IsAssignableFrom(ft) && element == null) return;

            var parent = c.gameObject;
            var under = fields.FirstOrDefault(x => x.Name == shape.under);
            if (under != null)
            {
                FillField(c, under, fields, done);
                parent = ((under.GetValue(c) as Component)?.gameObject ?? under.GetValue(c) as GameObject) ?? parent;
            }
            var items = new List<object>();
            var same = fields.FirstOrDefault(x => x.Name == shape.sameAs);
            if (same != null)
            {
                FillField(c, same, fields, done);
                foreach (var o in (IEnumerable)same.GetValue(c))
                    items.Add(typeof(Component).IsAssignableFrom(element) ? ((o as Component)?.gameObject ?? (GameObject)o).GetComponent(element) : o);
            }
            else if (element == null) items.Add(Provide(parent, ft, f.Name, shape));
            else if (typeof(Object).IsAssignableFrom(element))
                for (int i = 0; i < shape.count; i++) items.Add(Provide(parent, element, f.Name + i, shape, i));
            if (element == null) { f.SetValue(c, items[0]); return; }
            var list = ft.IsArray ? Array.CreateInstance(element, items.Count) : (IList)(value ?? Activator.CreateInstance(ft));
            for (int i = 0; i < items.Count; i++) if (ft.IsArray) list[i] = items[i]; else list.Add(items[i]);
            f.SetValue(c, list);
        }

        static bool IsEngine(Type t) { return t.Namespace != null && t.Namespace.StartsWith("UnityEngine"); }

        static int Depth(Transform t) { int d = 0; for (; t != null; t = t.parent) d++; return d; }

        /// <summary>The value of a Unity-object field: the component on the same object, else a new child named after the field.</summary>
        static Object Provide(GameObject go, Type type, string name, Shape shape, int index = 0)
        {
            if (typeof(Component).IsAssignableFrom(type) && type != typeof(Transform) && type != typeof(RectTransform))
            {
                var own = go.components.FirstOrDefault(type.IsInstanceOfType);
                if (own != null) return own;
            }
            if (!typeof(Component).IsAssignableFrom(type) && type != typeof(GameObject)) return Blank(type, name);
            var child = Child(go, name);
            if (shape.hidden) child.SetActive(false);
            child.transform.localPosition = new Vector3(shape.x * (index + (shape.count > 0 ? 0 : 1)), 0, 0);
            var made = AddParts(child, shape.parts);
            if (type == typeof(GameObject)) return child;
            if (made != null && type.IsInstanceOfType(made)) return made;
            if (typeof(Transform).IsAssignableFrom(type)) return child.transform;
            return child.AddComponent(Concrete(type));
        }

        /// <summary>A component type that can stand for an abstract field type.</summary>
        static Type Concrete(Type type)
        {
            if (!type.IsAbstract && type != typeof(Behaviour) && type != typeof(MonoBehaviour) && type != typeof(Component)) return type;
            if (typeof(Graphic).IsAssignableFrom(type)) return typeof(Image);
            if (typeof(Collider2D).IsAssignableFrom(type)) return typeof(BoxCollider2D);
            return typeof(Button);
        }

        /// <summary>A blank asset (sprite, texture, font, clip, ...) named after the field.</summary>
        internal static Object Blank(Type type, string name)
        {
            if (type == typeof(TextAsset) || type.IsAbstract) return null;
            var asset = type == typeof(Texture) || type == typeof(Texture2D) ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            return asset;
        }

        /// <summary>The board: 16 cells named "0".."15" on layer "board", each in its own container, four per tile row, all under wordsGrid.</summary>
        static void Board(Component board)
        {
            var type = board.GetType();
            var grid = Child(board.gameObject, "wordsGrid");
            var rows = new GameObject[4];
            var cells = new GameObject[16];
            for (int r = 0; r < 4; r++)
            {
                rows[r] = Child(grid, "tileRow" + r);
                for (int col = 0; col < 4; col++)
                {
                    int i = r * 4 + col;
                    var slot = Child(rows[r], "slot" + i);
                    slot.transform.localPosition = new Vector3((col - 1.5f) * Shapes.cellSize, (1.5f - r) * Shapes.cellSize, 0);
                    cells[i] = Child(slot, i.ToString());
                    cells[i].layer = LayerMask.NameToLayer("board");
                    cells[i].AddComponent<Image>();
                    cells[i].AddComponent<BoxCollider2D>().size = new Vector2(Shapes.cellSize - 10, Shapes.cellSize - 10);
                    AddParts(cells[i], new[] { "rWordTile" });
                }
            }
            type.GetField("wordsGrid").SetValue(board, grid);
            type.GetField("tileRows").SetValue(board, rows);
            type.GetField("lettersGrid").SetValue(board, cells);
        }
    }
}
