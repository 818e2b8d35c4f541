/*
 * Registers LoginViewModel and LoginView, with LoginView injected at Awake; execution order -800
 * runs it early.
 */
using EasyJection;
using UnityEngine;

[DefaultExecutionOrder(-800)]
public class Installer : MonoInstaller
{
    protected override void InstallBindings()
    {
        Container.Bind<LoginViewModel>().ToSelf();
        Container.Bind<LoginView>().ToSelf()
            .InjectionTo().MethodVoid("Awake");
    }
}
