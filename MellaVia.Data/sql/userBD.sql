-- Schema of the userBD database (DbUserContext) for the SQLite stand-in of SQL Server.
CREATE TABLE [User] (
    Login TEXT NOT NULL PRIMARY KEY,
    Password TEXT,
    nombre TEXT,
    tipo TEXT,
    Correo TEXT,
    Activo TEXT
);

CREATE TABLE [Option] (
    Sistema TEXT NOT NULL,
    Opcion TEXT NOT NULL,
    Nombre TEXT,
    PRIMARY KEY (Opcion, Sistema)
);

CREATE TABLE UserOption (
    Sistema TEXT NOT NULL,
    Login TEXT NOT NULL,
    Opcion TEXT NOT NULL,
    PRIMARY KEY (Login, Opcion, Sistema)
);

CREATE TABLE Parameter (
    Tipo TEXT NOT NULL,
    Codigo TEXT NOT NULL,
    Valor TEXT,
    PRIMARY KEY (Tipo, Codigo)
);
