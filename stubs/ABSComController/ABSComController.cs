// Stand-in for ABSComController.dll; it is not that library. The program's required-files check
// (ApplicationFileCheckService) demands a file of this name beside "E-tube Project.exe", and
// nothing in the program calls into it, so the stand-in is a library with no members.
