var banner = "img/banner.png";
var side = 'img/sub.png';
