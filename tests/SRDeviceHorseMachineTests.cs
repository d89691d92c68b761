/*
 * Tests the horse-riding machine resolved from a container built from the library's attributed
 * types. Before each resolve, the scan text is written to the SR_HORSE_SCAN environment variable
 * through libc setenv. The checks cover port detection in Active, speed shown in currentMode and
 * GetDeviceInfo, Stop, and failure before activation.
 */
using Autofac;
using SRInputDeviceLib;
using System;
using System.IO;
using System.Runtime.InteropServices;
using Xunit;

// One class, so that no two tests change the driver stand-in's scan text at once.
public class SRDeviceHorseMachineTests
{
    /// <summary>
    /// Bound to libc, so these tests run only where a libc library can be loaded. Passing overwrite
    /// 1 replaces any earlier value.
    /// </summary>
    [DllImport("libc")]
    private static extern int setenv(string name, string value, int overwrite);

    /// <summary>
    /// Built once and shared by every test, with its registrations coming from
    /// RegisterAttributedTypes.
    /// </summary>
    private static readonly IContainer container = Build();

    private static IContainer Build()
    {
        var builder = new ContainerBuilder();
        builder.RegisterAttributedTypes(typeof(ISRDeviceHorseMachine).Assembly);
        return builder.Build();
    }

    private static ISRDeviceHorseMachine Resolve(string scan)
    {
        setenv("SR_HORSE_SCAN", scan, 1);
        return container.Resolve<ISRDeviceHorseMachine>();
    }

    private static ISRDeviceHorseMachine Active(string scan)
    {
        ISRDeviceHorseMachine machine = Resolve(scan);
        Assert.True(machine.Init());
        Assert.True(machine.Active());
        return machine;
    }

    [Fact]
    public void EachResolveGivesANewInstance()
    {
        Assert.NotSame(container.Resolve<ISRDeviceHorseMachine>(), container.Resolve<ISRDeviceHorseMachine>());
    }

    /// <summary>
    /// A scan of "3:Knight_emu" gives port 3, and "COM1:Knight_emu,7:Knight_emu" is expected to
    /// give 7. A scan of "300:Knight_emu", a name-first entry or empty text leaves Active false and
    /// portID -1.
    /// </summary>
    [Theory]
    [InlineData("3:Knight_emu", true, 3)]
    [InlineData("COM1:Knight_emu,7:Knight_emu", true, 7)]
    [InlineData("300:Knight_emu", false, -1)]
    [InlineData("Knight_emu,3", false, -1)]
    [InlineData("", false, -1)]
    public void ActiveFindsThePortBeforeTheMachineName(string scan, bool found, int port)
    {
        ISRDeviceHorseMachine machine = Resolve(scan);
        Assert.Equal(found, machine.Active());
        Assert.Equal(port, machine.portID);
    }

    [Fact]
    public void SetSpeedShowsInModeAndInformation()
    {
        ISRDeviceHorseMachine machine = Active("4:Knight_emu");
        Assert.True(machine.SetSpeed(5));
        Assert.Equal("5", machine.currentMode);
        Assert.Equal("5", machine.GetDeviceInfo(2001));
        // Info types other than 2001 give null.
        Assert.Null(machine.GetDeviceInfo(1));
    }

    [Fact]
    public void StopSetsSpeedZero()
    {
        ISRDeviceHorseMachine machine = Active("5:Knight_emu");
        Assert.True(machine.SetSpeed(9));
        Assert.True(machine.Stop());
        Assert.Equal("0", machine.currentMode);
    }

    [Fact]
    public void BeforeActiveEachCallLogsAndFails()
    {
        // Resolved without Init or Active, so each call below runs in the unactivated state.
        ISRDeviceHorseMachine machine = container.Resolve<ISRDeviceHorseMachine>();
        TextWriter error = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        try
        {
            Assert.False(machine.SetSpeed(5));
            Assert.False(machine.Stop());
            Assert.Null(machine.GetDeviceInfo(2001));
        }
        finally
        {
            Console.SetError(error);
        }
        // Each of the three failing calls is expected to log exactly one line to the redirected
        // error writer.
        Assert.Equal(3, log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
    }
}
