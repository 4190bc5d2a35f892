// Stand-in of the Onshape service: see ServerApp.cs.
OnshapeServer.ServerApp.Build(args).Run();
