using Autofac;
using SRInputDeviceLib;
using System;

// Gets the device part as a host does, then drives it with the speeds given on the command line.
var builder = new ContainerBuilder();
builder.RegisterAttributedTypes(typeof(ISRDeviceHorseMachine).Assembly);
ISRDeviceHorseMachine machine = builder.Build().Resolve<ISRDeviceHorseMachine>();

Console.WriteLine($"Active: {machine.Active()}, portID: {machine.portID}");
foreach (string speed in args)
{
    Console.WriteLine($"SetSpeed({speed}): {machine.SetSpeed(int.Parse(speed))}, currentMode: {machine.currentMode}");
}
Console.WriteLine($"GetDeviceInfo(2001): {machine.GetDeviceInfo(2001)}");
Console.WriteLine($"Stop: {machine.Stop()}, currentMode: {machine.currentMode}");
