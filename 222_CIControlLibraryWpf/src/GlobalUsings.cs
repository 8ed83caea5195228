// The parts name the scene presenter's namespace by its last name only (`WpfPresenterScene2D.StatusCoordShape`)
// beside `using CI.ControlLibraryWpf;`, as the program's own assembly let them. This alias gives them that name.
global using WpfPresenterScene2D = CI.ControlLibraryWpf.WpfPresenterScene2D;
