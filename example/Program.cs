// The example: ElectroTarget's launcher in the Android stand-in, the paired target on a loopback
// port, and the host's commands typed one a line (see README.md).
using System;
using ElectroTarget.Example;

var session = new Session(Console.Out);
string line;
while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
	session.Run(line);
