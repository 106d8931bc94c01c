// Stand-in for the geocoding service: start it with --urls http://127.0.0.1:PORT.
GeoPf.GeoPfStandIn.Create(args).Run();
