using System;

// The start: builds the lock scene, loads it, and plays it from commands typed on standard input.
new Host().Run(Console.In);
