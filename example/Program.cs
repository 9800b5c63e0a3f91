// The example: ElectroTarget's launcher in the Android stand-in, the paired target on a loopback
// port, and the host's commands typed one a line (see README.md).
using System;
using ElectroTarget.Example;

string given = Environment.GetEnvironmentVariable("BLUETOOTH_TARGET");
var session = new Session(Console.Out);
// A target given by the setting stands (set empty: no paired target).
if (given != null)
	Environment.SetEnvironmentVariable("BLUETOOTH_TARGET", given);
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
	session.Run(line);
