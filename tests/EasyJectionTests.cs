/*
 * Tests the EasyJection container. An installer binds types and hooks a component's Awake, so
 * fields and properties are injected before the Awake body runs. ProbeUser records, on each Awake,
 * whether its field was already set. The tests show that an installer must exist before the
 * component is created for injection to happen, and that destroying the installer removes the hook
 * until a new one binds again.
 */
using System.Collections.Generic;
using System.Reflection;
using EasyJection;
using TMPro;
using UnityEngine;
using Xunit;

public class EasyJectionTests
{
    /// <summary>
    /// An empty type, bound only so its injection can be observed.
    /// </summary>
    public class Probe { }

    /// <summary>Records, each time its Awake body runs, whether the field was injected by then.</summary>
    public class ProbeUser : MonoBehaviour
    {
        public Probe probe;
        public Probe Other { get; set; }
        /// <summary>
        /// Holds one entry for each run of the Awake body, so a body that ran twice would show two.
        /// </summary>
        public readonly List<bool> awakeSawProbe = new List<bool>();

        private void Awake() => awakeSawProbe.Add(probe != null);
    }

    public class ProbeInstaller : MonoInstaller
    {
        protected override void InstallBindings()
        {
            Container.Bind<Probe>().ToSelf();
            // Hooks ProbeUser's Awake, so both the probe field and the Other property are injected
            // before the body runs.
            Container.Bind<ProbeUser>().ToSelf().InjectionTo().MethodVoid("Awake");
        }
    }

    /// <summary>
    /// Creates the user inside a load; its Awake runs during the load, so awakeSawProbe is filled
    /// when this returns.
    /// </summary>
    static ProbeUser LoadUser()
    {
        ProbeUser user = null;
        Host.Load(() => user = new GameObject("User").AddComponent<ProbeUser>());
        return user;
    }

    // B2: the Installer binds, the hook on LoginView.Awake injects the view model, and the counter
    // reaches countText through LiveData.Observe.
    [Fact]
    public void CounterShowsANumberThroughTheInjectedViewModel()
    {
        Engine.Fresh();
        LoginView view = null;
        Host.Load(() =>
        {
            // The view comes first: only [DefaultExecutionOrder(-800)] makes the Installer bind before it awakes.
            var manager = new GameObject("Views").AddComponent<ViewManager>();
            // The view sits under the view manager and is filled before the installer is added.
            var go = new GameObject("LoginView");
            go.transform.SetParent(manager.transform);
            view = Host.Fill(go.AddComponent<LoginView>());
            new GameObject("Installer").AddComponent<Installer>();
        });
        Host.Step();

        // The click drives the counter, whose value reaches countText through the injected view
        // model.
        view.OnClickBtnCount();

        Assert.Empty(Host.Exceptions);
        // countText is private, so it is read by reflection.
        var countText = (TextMeshProUGUI)typeof(LoginView).GetField("countText", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(view);
        // The shown number has five digits.
        Assert.InRange(int.Parse(countText.text), 10000, 99999);
    }

    [Fact]
    public void HookInjectsFieldsAndPropertiesBeforeTheOriginalBodyRunsOnce()
    {
        Engine.Fresh();
        Host.Load(() => new GameObject("Installer").AddComponent<ProbeInstaller>());

        var user = LoadUser();

        // A single true shows that the probe was set before the one run of Awake.
        Assert.Equal(new[] { true }, user.awakeSawProbe);
        Assert.NotNull(user.Other);
    }

    [Fact]
    public void DestroyingTheInstallerUnbindsSoALaterAwakeIsNotInjected()
    {
        Engine.Fresh();
        ProbeInstaller installer = null;
        Host.Load(() => installer = new GameObject("Installer").AddComponent<ProbeInstaller>());
        // After a step the installer is destroyed, which removes its bindings and the hook.
        Object.Destroy(installer.gameObject);
        Host.Step();

        var user = LoadUser();

        // The body still runs once, but with no injection.
        Assert.Equal(new[] { false }, user.awakeSawProbe);
        Assert.Null(user.Other);

        // A new installer binds and hooks again.
        Host.Load(() => new GameObject("Installer").AddComponent<ProbeInstaller>());
        // The new installer hooks again, so a later user is injected before its Awake.
        Assert.Equal(new[] { true }, LoadUser().awakeSawProbe);
    }
}
