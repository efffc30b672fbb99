/*
 * Binds three Text instances under distinct Ids. Each is found by a path relative to this
 * installer's transform.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Templates.ObjectAssignment.ZenjectBinding
{
    public class MyPresenterInstaller : MonoInstaller<MyPresenterInstaller>
    {
        public override void InstallBindings()
        {
            Debug.Log("[MyPresenterInstaller] InstallBindings()");
            
            // FromMethod runs the lookup only when the binding is resolved, not while bindings are
            // being installed.
            Container
                .Bind<Text>()
                .WithId("Title")
                .FromMethod(_ => transform.Find("TitleBar/TitleText").GetComponent<Text>());
        
            Container
                .Bind<Text>()
                .WithId("Name")
                .FromMethod(_ => transform.Find("Content/NameText").GetComponent<Text>());

            // Ids tell apart three bindings of the same Text type.
            Container
                .Bind<Text>()
                .WithId("Description")
                .FromMethod(_ => transform.Find("Content/DescriptionText").GetComponent<Text>());
         
        }
    }
}
