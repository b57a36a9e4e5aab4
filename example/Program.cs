// Reads one command a line from standard input until it ends.
string line;
while ((line = System.Console.ReadLine()) != null) Host.Do(line);
