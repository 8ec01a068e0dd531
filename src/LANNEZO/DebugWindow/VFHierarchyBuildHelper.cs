/*
 * Snapshots the scene's GameObject hierarchy into a tree of VFHierarchyNode and shows it as one
 * indented text label inside a background sprite. Create runs GetHierarchy first because
 * CreateLabelBuilder reads NodeList to build the text. The label resizes freely, so its size is
 * only known once it is created. Its callback then passes width, height and scale back through
 * SetParentTransform, which resizes the background and moves the parent scroll panel, its clip
 * offset and its scroll borders to fit.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using LANNEZO.Core;
using Object = UnityEngine.Object;

namespace LANNEZO.DebugWindow
{
    public class VFHierarchyBuildHelper : IVFDebugDisplayBuildHelper
    {
        private enum Depth
        {
            VFHierarchyViewer,
            VFLabelBackground,
            VFHierarchyLabel,
        }

        private delegate void SetParentTransform(int width, int height, Vector2 scale);

        private const string _Name = "ヒエラルキー";

        private IList<VFHierarchyNode> NodeList;

        public string Name
        {
            get { return _Name; }
        }

        public IList<IVFGameObjectBuilder> Create()
        {
            //Hierarchyの取得
            GetHierarchy();
            IList<IVFGameObjectBuilder> hierarchyBuilderList = new List<IVFGameObjectBuilder>();
            hierarchyBuilderList.Add(CreateDebugWindowBuilder());

            return hierarchyBuilderList;
        }


        private IVFGameObjectBuilder CreateDebugWindowBuilder()
        {
            var debugWindowBuilder = new VFGameObjectBuilder(null)
                {
                    NameAndDepth = Depth.VFLabelBackground,
                    Sprite = VFDebugAtlas.Rectangle,
                    SpriteType = UIBasicSprite.Type.Sliced,
                    Width = (int) VFSettingManager.Config.Scale.DrawWidth,
                    Height = (int) VFSettingManager.Config.Scale.DrawHeight
                };
            debugWindowBuilder.AddSetting += gameObject =>
                {
                    gameObject.AddComponent<UIDragScrollView>();
                    UISprite uiSprite = gameObject.GetComponent<UISprite>();
                    uiSprite.color = VFDebugWindowBuilder.BgColor;
                    var setTransParentTransform = new SetParentTransform((width, height, scale) =>
                        {
                            uiSprite.SetDimensions((int) (width*scale.x), (int) (height*scale.y));
                            // Shifts the parent by half of the overflow. For example, an 800-wide
                            // label at scale 1 in a 600-wide scroll view moves the parent 100 to
                            // the right, and clipOffset.x becomes -100 to match. This needs Parent
                            // to be set before the label callback runs.
                            debugWindowBuilder.Parent.transform.localPosition += new Vector3((width*scale.x - VFDebugWindowBuilder.ScrollViewWidth)/2,
                                                                                             -(height*scale.y - VFDebugWindowBuilder.ScrollViewHeight)/2);
                            var uiPanel = debugWindowBuilder.Parent.GetComponent<UIPanel>();
                            uiPanel.clipOffset = new Vector2(-(width*scale.x - VFDebugWindowBuilder.ScrollViewWidth)/2,
                                                             (height* scale.y - VFDebugWindowBuilder.ScrollViewHeight)/2);
                            var cotroller = debugWindowBuilder.Parent.GetComponent<VFScrollViewController>();
                            // Each border sits half the view plus half the content away from the
                            // background's position. With the numbers above, BorderLeft is x - 700
                            // and BorderRight is x + 700.
                            cotroller.BorderTop = gameObject.transform.localPosition.y + (VFDebugWindowBuilder.ScrollViewHeight + height*scale.y)/2;
                            cotroller.BorderBottom = gameObject.transform.localPosition.y - (VFDebugWindowBuilder.ScrollViewHeight + height*scale.y)/2;
                            cotroller.BorderLeft = gameObject.transform.localPosition.x - (VFDebugWindowBuilder.ScrollViewWidth + width*scale.x)/2;
                            cotroller.BorderRight = gameObject.transform.localPosition.x + (VFDebugWindowBuilder.ScrollViewWidth + width*scale.x)/2;
                        });

                    CreateLabelBuilder(setTransParentTransform).Create(gameObject);
                };
            return debugWindowBuilder;
        }

        private IVFGameObjectBuilder CreateLabelBuilder(SetParentTransform setTransParentTransform)
        {
            var sb = new StringBuilder();
            var labelBuilder = new VFLabelBuilder(gameObject =>
                {
                    var uiLabel = gameObject.GetComponent<UILabel>();
                    setTransParentTransform((int) uiLabel.localSize.x, (int) uiLabel.localSize.y, gameObject.transform.localScale);
                })
                {
                    NameAndDepth = Depth.VFHierarchyLabel,
                };
            // The text is built once here from the current NodeList, so the label does not follow
            // later scene changes.
            ConcatNodeNameWithTab(NodeList, string.Empty, sb);
            labelBuilder.Message = new VFMessage(sb.ToString());
            labelBuilder.Alignment = NGUIText.Alignment.Left;
            labelBuilder.Effect = UILabel.Effect.None;
            labelBuilder.FontColor = Color.white;
            labelBuilder.FontSize = 22;
            // ResizeFreely lets the label grow to fit the whole tree, which is why its size is
            // read back in the creation callback.
            labelBuilder.Overflow = UILabel.Overflow.ResizeFreely;

            return labelBuilder;
        }

        private void GetHierarchy()
        {
            NodeList = new List<VFHierarchyNode>();
            // Only objects whose transform has no parent become top-level nodes. The list is
            // filled by walking the found array from its end.
            var objArray = Object.FindObjectsOfType(typeof (GameObject));
            for (int i = objArray.Length - 1; i >= 0; i--)
            {
                var obj = (GameObject) objArray[i];
                if (obj.transform.parent == null)
                {
                    NodeList.Add(new VFHierarchyNode(obj.name, InsertChildName(obj)));
                }
            }
        }

        private IList<VFHierarchyNode> InsertChildName(GameObject obj)
        {
            // Recurses depth-first in child index order. A leaf gets an empty list, never null.
            IList<VFHierarchyNode> nodeChildren = new List<VFHierarchyNode>();
            for (int i = 0; i < obj.transform.childCount; i++)
            {
                nodeChildren.Add(new VFHierarchyNode(obj.transform.GetChild(i).name,
                                                     InsertChildName(obj.transform.GetChild(i).gameObject)));
            }
            return nodeChildren;
        }

        private void ConcatNodeNameWithTab(IList<VFHierarchyNode> nodeList, string paragraph, StringBuilder sb)
        {
            foreach (var node in nodeList)
            {
                sb.Append(paragraph);
                sb.Append(node.NodeName);
                sb.Append("\n");
                // InsertChildName never returns null, but this check keeps a node constructed with
                // null children from throwing.
                if (node.Children != null)
                {
                    // Each level adds four spaces, so root A with child B and grandchild C prints
                    // "A", "    B" and "        C" on separate lines.
                    ConcatNodeNameWithTab(node.Children, paragraph + "    ", sb);
                }
            }
        }
    }


    /// <summary>
    /// The name and child list are set only by the constructor, since both setters are private.
    /// </summary>
    public class VFHierarchyNode
    {
        public VFHierarchyNode(string nodeName, IList<VFHierarchyNode> children)
        {
            NodeName = nodeName;
            Children = children;
        }

        public string NodeName { get; private set; }
        public IList<VFHierarchyNode> Children { get; private set; }
    }
}
