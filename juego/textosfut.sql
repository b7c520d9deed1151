CREATE TABLE cfg (idcfg TEXT PRIMARY KEY, valorcfg TEXT);
INSERT INTO cfg VALUES ('idioma', 'ES'), ('sound', '1'), ('bolaspartido', '5'), ('numPlayers', '1');

CREATE TABLE textos (idioma TEXT, idtexto TEXT, texto TEXT, PRIMARY KEY (idioma, idtexto));
INSERT INTO textos VALUES
('ES', '1player', '1 jugador'), ('EN', '1player', '1 player'),
('ES', '2player', '2 jugadores'), ('EN', '2player', '2 players'),
('ES', 'boopciones', 'Opciones'), ('EN', 'boopciones', 'Options'),
('ES', 'btsalir', 'Salir'), ('EN', 'btsalir', 'Exit'),
('ES', 'txcargando', 'Cargando...'), ('EN', 'txcargando', 'Loading...'),
('ES', 'opIdioma', 'Idioma'), ('EN', 'opIdioma', 'Language'),
('ES', 'vlIdiomaES', 'Español'), ('EN', 'vlIdiomaES', 'Spanish'),
('ES', 'vlIdiomaEN', 'Inglés'), ('EN', 'vlIdiomaEN', 'English'),
('ES', 'btopsalir', 'Aceptar'), ('EN', 'btopsalir', 'OK'),
('ES', 'opSonido', 'Sonido'), ('EN', 'opSonido', 'Sound'),
('ES', 'txbolas', 'Bolas por partido'), ('EN', 'txbolas', 'Balls per match'),
('ES', 'btcontinuar', 'Continuar'), ('EN', 'btcontinuar', 'Continue'),
('ES', 'txrestantes', 'Bolas restantes'), ('EN', 'txrestantes', 'Balls left'),
('ES', 'txFinal', 'Fin del partido'), ('EN', 'txFinal', 'Full time');
